/*
 * Turns this object each frame toward the player, easing by Time.deltaTime * 9, then zeroes pitch
 * and roll so it only yaws.
 */
using UnityEngine;

public class RotateTowardsPlayer : MonoBehaviour 
{
    public GameObject player;

    // Initialization
    void Start ()
    {
    }
    
    // Update is called once per frame
    void Update ()
    {
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(player.transform.position - transform.position ), Time.deltaTime * 9);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
    }
}
