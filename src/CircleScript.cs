/*
 * Makes a collectible circle that, when hit, spawns its replacement, raises the score and destroys
 * itself with a particle burst. In AI mode the hitter must carry AIGo and gets +1 reward.
 */
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Actuators;
using Unity.MLAgents.Sensors;
public class CircleScript : MonoBehaviour
{
    public LogicScript logics;
    public SpawnCircles spawner;
    public ParticleSystem circleboom;
    // Start is called before the first frame update
    void Start()
    {
        spawner = gameObject.transform.parent.Find("CircleSpawner").GetComponent<SpawnCircles>();
        logics = gameObject.transform.parent.Find("LogicManager").GetComponent<LogicScript>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision){
        // Spawn runs before the deferred Destroy, so for the rest of this frame two objects are
        // named Circle.
        spawner.Spawn();
        logics.addScore();
        if(!logics.human){
            collision.collider.gameObject.GetComponent<AIGo>().reward(1);
        }
        Instantiate(circleboom, this.transform.position, this.transform.rotation);
        if(logics.human){
            logics.aiInfo.gameObject.SetActive(false);
        }
        Destroy(gameObject);
        
    }
    public static string GetGameObjectPath(GameObject obj)
    {
        string path = "/" + obj.name;
        while (obj.transform.parent != null)
        {
            obj = obj.transform.parent.gameObject;
            path = "/" + obj.name + path;
        }
        return path;
    }
}
