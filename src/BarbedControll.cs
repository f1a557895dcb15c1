/*
 * Pops the bubble of any barbed-tagged collider's parent while it stays in this trigger.
 */
using UnityEngine;

public class BarbedControll : MonoBehaviour {
    //---
    private void OnTriggerStay(Collider other) {
        if (other.tag == "barbed") {
            other.transform.parent.GetComponent<BubbleCreator>().PopBubble();
        }
    }
}
