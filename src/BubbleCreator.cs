/*
 * Attaches a bubble sprite under the block's "Roto" child, tags "TouchZone" as barbed, and times
 * the pop. After 35 s PopBubble runs, and 0.5 s later the sound, burst particle and DestroySelf
 * follow.
 */
using UnityEngine;

public class BubbleCreator : MonoBehaviour
{
	public GameObject bubbleList;	
	public GameObject bubbleBase;
	
	public ParticleSystem bubbleBoom;
	
	public void Create()
	{
		GameObject bubble = Instantiate(bubbleList);
		bubble.transform.parent = transform.FindChild("Roto");
		bubble.transform.localPosition = new Vector3(0,0,0);
		bubble.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		bubbleBase = bubble;
		Invoke("PopBubble",35);
		
		transform.FindChild("TouchZone").tag = "barbed";
	}
	
	/// <summary>
	/// Always adds 0.5 s before the pop itself.
	/// </summary>
	public void PopBubble()
	{
		Invoke("DelayPopBubble",0.5f);
	}
	
	void DelayPopBubble()
	{
		Arcade.arcade.PlaySfx("sfxBaloon");
		Instantiate(bubbleBoom,transform.position + new Vector3(0,0,-0.2f),Quaternion.identity);
		GetComponent<BlockControll>().DestroySelf();
	}
}
