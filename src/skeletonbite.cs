/*
 * Drives one skeleton enemy from a short raycast toward the player. If the player is the first
 * thing hit, it turns to face them, plays the attack and drains the shared health; if something
 * else blocks the ray, it roars instead. Pause or game over switches it to idle, and death() plays
 * the death clip, stops further attacks and roars, and removes the object.
 */
using UnityEngine;

public class skeletonbite : MonoBehaviour
{
    RaycastHit hit;
	
	GameObject player;
	
	public AnimationClip attackAnim;
	public AnimationClip deathAnim;
    public AnimationClip roarAnim;
	public AnimationClip idleAnim;


    bool stopvampireraycast;

    float range;
	bool playattackanim;
    	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
        // Giving death the highest layer (6, above attack at 4 and roar at 5) lets it take
        // precedence over the other clips.
        GetComponent<Animation>()[deathAnim.name].layer = 6;

        stopvampireraycast = false;
        playattackanim= true;
	}
	
	// Update is called once per frame


	void Update () {
		Vector3 playerDirection = player.transform.position - transform.position ; 
        
        if (GameManager.isPause|| GameManager.GameOver)
        {
            // A dying skeleton keeps its death clip instead of switching to idle.
            if (!GetComponent<Animation>().IsPlaying(deathAnim.name))
            {
                GetComponent<Animation>().Play(idleAnim.name , PlayMode.StopAll);
            }
            playattackanim = false;
        }
        else
        {
			GetComponent<Animation>().Stop(idleAnim.name);
            playattackanim = true;

        }

        // The ray starts one unit above the pivot and reaches three units, so only a close player
        // with nothing in between counts as hit.
        if (Physics.Raycast(transform.position + new Vector3(0, 1, 0), playerDirection, out hit, 3.0f))
        {

    Vector3 incident = hit.point - transform.position;
            Vector3 reflection = Vector3.Reflect(incident, hit.normal);
            
            Debug.DrawLine(transform.position, hit.point, Color.red);
             Debug.DrawRay (hit.point, reflection, Color.green);

            if (hit.collider.tag == "Player")
          {
            if (!stopvampireraycast && playattackanim)
            {

               transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(player.transform.position - transform.position), (Time.deltaTime * 9));
                // Keeps only the yaw, so the skeleton turns toward the player without tilting.
                transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
                
            GetComponent<Animation>()[attackAnim.name].layer =4;
            GetComponent<Animation>().Play(attackAnim.name,PlayMode.StopAll);

	        // Health drops by 2.5 a second while the player is hit, at any frame rate.
	        GameManager.MAX_HEALTH -= 2.5f * Time.deltaTime;

            }
            }
          

            else
		    {
                
				GetComponent<Animation>()[roarAnim.name].layer = 5;

                if (!stopvampireraycast)
                {
					GetComponent<Animation>().Play(roarAnim.name, PlayMode.StopAll);
                }
                
                
		    }
	

        }
	}
	public void death () {
        gameObject.GetComponent<Collider>().enabled = false;      
        gameObject.GetComponent<Animation>().Play(deathAnim.name , PlayMode.StopAll);
        stopvampireraycast = true;
		Destroy ( gameObject , 2.2f);
		gameObject.GetComponent<AudioSource>().enabled = false;
		
	}
	
}
