/*
 * Handles a draggable bomb. Pressing it shows a ring sized by the bomb upgrade, and while dragged
 * it follows the pointer at a fixed depth each physics step. Releasing it spawns an explosion
 * particle and a short-lived sphere collider whose radius comes from the bomb power, then destroys
 * the bomb. A bomb that falls below y = -5 is removed.
 */
using UnityEngine;

public class BombControll : MonoBehaviour
{
	public ParticleSystem explose;
	public GameObject coll;
	public GameObject ring;
	public GameObject bombText;

	bool dragging;
	float distance;
	float radius;
	
	/// <summary>
	/// Copied from addBomb at Start; the Tutorial scene overrides it with 4 on release.
	/// </summary>
	int bombPower;
	
	void Start() 
	{
		// bombExplode is checked before the increment, so the hint text is hidden from the fourth
		// bomb on.
		if(Game.control.bombExplode > 2)
		{
			bombText.SetActive(false);
		}
		Game.control.bombExplode++;
		// Depth passed to ScreenToWorldPoint, placing the bomb 1.15 units nearer the camera than
		// its distance to the origin plane.
		distance = Mathf.Abs(Camera.main.transform.position.z) - 1.15f;
		bombPower = Game.control.addBomb;
	}
	
	
	void OnMouseDown()
	{		
		Game.control.SwitchSprite(1);
		dragging = true;
		// The ring grows 0.6 per addBomb level from 0.8, so level 0 gives 0.8 and level 2 gives
		// 2.0; the Tutorial uses a fixed 3.2.
		float ringScale = (Game.control.addBomb * 0.6f) + 0.8f;
		if(Application.loadedLevelName == "Tutorial")
		{
			ringScale = 3.2f;
		}
		
		ring.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		ring.transform.localScale = new Vector3(ringScale,ringScale,1);
	}
	
	void FixedUpdate()
	{		
		if(dragging)
		{
			Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance);
			Vector3 objPos = Camera.main.ScreenToWorldPoint(mousePos);
			transform.position = objPos;			
		}
		
		if(gameObject.transform.position.y < -5)
		{
			Destroy(gameObject);
		}
	}
		
	void OnMouseUp()
	{		
		if(dragging)
		{
			Game.control.SwitchSprite(0);
			int tempBombPow = bombPower;
			
			if(Application.loadedLevelName == "Tutorial")
			{
				TutorialArcade.arcade.PlaySfx("sfxBomb");			
				TutorialArcade.arcade.dropCount++;
				tempBombPow = 4;			
			}
			else
			{
				Arcade.arcade.PlaySfx("sfxBomb");			
				Arcade.arcade.ComboGod(false);						
			}
			
			dragging = false;
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
			gameObject.GetComponent<Rigidbody>().useGravity = false;
			
			// Power 0 to 5 maps to radius 0.4, 0.7, 1, 1.3, 1.6 and 2.5; any other value spawns
			// nothing, but the bomb is still destroyed.
			switch(tempBombPow)
			{
				case 0:				
					Instantiate(explose,gameObject.transform.position,Quaternion.identity);
					GameObject dropSphere = (GameObject)Instantiate(coll,gameObject.transform.position + new Vector3(0,0,0.15f),Quaternion.identity);
					dropSphere.GetComponent<SphereCollider>().radius = 0.4f;
					break;
					
				case 1:
					Instantiate(explose,gameObject.transform.position,Quaternion.identity);
					dropSphere = (GameObject)Instantiate(coll,gameObject.transform.position + new Vector3(0,0,0.15f),Quaternion.identity);
					dropSphere.GetComponent<SphereCollider>().radius = 0.7f;
					break;
					
				case 2:
					Instantiate(explose,gameObject.transform.position,Quaternion.identity);
					dropSphere = (GameObject)Instantiate(coll,gameObject.transform.position + new Vector3(0,0,0.15f),Quaternion.identity);
					dropSphere.GetComponent<SphereCollider>().radius = 1f;
					break;
					
				case 3:
					Instantiate(explose,gameObject.transform.position,Quaternion.identity);
					dropSphere = (GameObject)Instantiate(coll,gameObject.transform.position + new Vector3(0,0,0.15f),Quaternion.identity);
					dropSphere.GetComponent<SphereCollider>().radius = 1.3f;
					break;
					
				case 4:
					Instantiate(explose,gameObject.transform.position,Quaternion.identity);
					dropSphere = (GameObject)Instantiate(coll,gameObject.transform.position + new Vector3(0,0,0.15f),Quaternion.identity);
					dropSphere.GetComponent<SphereCollider>().radius = 1.6f;
					break;					
					
				case 5:
					Instantiate(explose,gameObject.transform.position,Quaternion.identity);
					dropSphere = (GameObject)Instantiate(coll,gameObject.transform.position + new Vector3(0,0,0.15f),Quaternion.identity);
					dropSphere.GetComponent<SphereCollider>().radius = 2.5f;
					break;						
					
			}
			
			Destroy(gameObject);
		}
	}
}
