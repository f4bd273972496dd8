/*
 * Steps through enemy groups: once the shown group has no capsule colliders left, it is destroyed,
 * and two seconds later the next group appears and checkpointclear is set.
 */
using UnityEngine;

public class enemysets : MonoBehaviour {
	
	public int EnemyCollectionActive;
    public GameObject[] enemyCollection;
    
    void Start()
    {
        checkpointclear=false;
    }
    public static bool checkpointclear= false;
	// Update is called once per frame
	void Update () {

        // Only groups 0 and 1 are ever cleared, so index 2 must exist; the activeSelf check keeps
        // the still hidden next group from being destroyed during the delay.
        if (EnemyCollectionActive <=1 && enemyCollection[EnemyCollectionActive].GetComponentsInChildren<CapsuleCollider>().Length == 0 && enemyCollection[EnemyCollectionActive].activeSelf)
        {
            Destroy(enemyCollection[EnemyCollectionActive]);
            EnemyCollectionActive++;
            Invoke("setEnemyStatus", 2);
            
        }
      
	
	}
    void setEnemyStatus()
    {
        enemyCollection[EnemyCollectionActive].SetActive(true);
        checkpointclear = true;
    }



}
