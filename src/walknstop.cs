/*
 * Toggles the static isMove flag when this object is pitched down more than 30 degrees and the
 * main camera's screen center hits a "bridges" collider within five units. Two planes give timed
 * feedback through Invoke calls, and pitching back to 30 degrees or less hides both.
 */
using UnityEngine;

public class walknstop : MonoBehaviour {
	
	RaycastHit hit;
	Ray ray;

	public GameObject cam;
	
	float notedTime;
	 public static bool isMove =true;
	public static bool changeColor;
	public GameObject myPlane;
	public GameObject myPlane2;
	// Use this for initialization
	void Start () {
		isMove = true;
	}
	void Update () {



        if (changeColor == true)
        {
            myPlane.SetActive(false);
            myPlane2.SetActive(true);
            changeColor = false;
        }

        // eulerAngles.x runs from 0 to 360, so pitches of 300 and above are upward looks; they
        // skip both branches and leave the planes as they are.
        if (transform.eulerAngles.x >30) //when u look down
        {
            if (transform.eulerAngles.x <300)
            {
                
                ray.origin = cam.transform.position;
                ray.direction = cam.transform.forward;

                ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));

                if (Physics.Raycast(ray, out hit, 5))
                {
                    Debug.DrawLine(cam.transform.position, hit.point, Color.blue);


                    if (hit.collider.tag == "bridges")
                    {
                        // notedTime updates on every frame the bridge is hit, so holding the gaze
                        // toggles only once; at 60 fps consecutive hits are 0.017 s apart, under
                        // the 0.033 s threshold.
                        if (Time.time - notedTime > Time.deltaTime * 2)
                        {

                            isMove = !isMove;



                            // Stopping shows myPlane, and 0.6 s later boolTrue makes the next
                            // Update swap it for myPlane2. Resuming shows myPlane2, swaps to
                            // myPlane after 0.4 s, then hides both 0.4 s later.
                            if (isMove == false)
                            {
                                myPlane.SetActive(true);
                                Invoke("boolTrue", 0.6f);

                            }
                            else
                            {
                                myPlane2.SetActive(true);
                                Invoke("changePlaneColor", 0.4f);
                            }



                        }

                        notedTime = Time.time;
                    }

                }
            }
        }
        else
        {
						//hide the ring and make its action invisible
            myPlane.SetActive(false);
            myPlane2.SetActive(false);
        }



	}

    void boolTrue()
    {
        changeColor = true;
    }

    void changePlaneColor()
    {
        myPlane.SetActive(true);
        myPlane2.SetActive(false);
        Invoke("Reset", 0.4f);
    }
    void Reset()
    {
        myPlane.SetActive(false);
        myPlane2.SetActive(false);
    }
}
