/*
 * Creates a circle at a random point within ±6.25 on x and ±3.5 on y of this spawner. The circle
 * is parented beside the spawner and named Circle for the lookups by name.
 */
using UnityEngine;


public class SpawnCircles : MonoBehaviour
{
    public GameObject circles;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Spawn(){
        Vector3 randomspot = new Vector3(Random.Range(gameObject.transform.position.x-6.25f,gameObject.transform.position.x+6.25f), Random.Range(gameObject.transform.position.y-3.5f,gameObject.transform.position.y+3.5f),0);
        GameObject ingame = Instantiate(circles, randomspot, transform.localRotation, gameObject.transform.parent);
        ingame.name = "Circle";
    }
}
