using UnityEngine;
using UnityEngine.UI;
using Unity.MLAgents;
using Unity.MLAgents.Actuators;
using Unity.MLAgents.Sensors;
public class LogicScript : MonoBehaviour
{
    public int score = 0;
    public Text scoreDisplay;
    public Text aiInfo;
    public GameObject gameoverscreen;
    public bool human = true;
    public GameObject aitriangle;
    public GameObject triangle;
    public SpawnCircles spawner;
    void Start()
    {
        aitriangle = gameObject.transform.parent.Find("AITriangle").gameObject;
        triangle = gameObject.transform.parent.Find("Triangle").gameObject;
        spawner = gameObject.transform.parent.Find("CircleSpawner").gameObject.GetComponent<SpawnCircles>();
        // Skips inactive children; any leftover "Circle" from the scene is cleared before spawning
        // a fresh one.
        Transform[] children = gameObject.transform.parent.GetComponentsInChildren<Transform>();

        // The array is gathered before Spawn, so the newly spawned circle is never in it and
        // survives.
        foreach (Transform child in children)
        {
            if(child.gameObject.name == "Circle"){
                Destroy(child.gameObject);
            }  
        }
        score = 0;
        spawner.Spawn();
        // Only one triangle is active at a time, chosen by the current human flag.
        if(human){
            aitriangle.SetActive(false);
            triangle.SetActive(true);
        }else{
            aitriangle.SetActive(true);
            triangle.SetActive(false);
        }
            scoreDisplay.text = "circle game";
    }
    public void addScore(){
        score++;
        // Once scoring starts, the display shows only the number; for example, the third pickup
        // shows 3.
        scoreDisplay.text = score.ToString();
    }
    public void setDisplay(string message){
        scoreDisplay.text = message;
    }
    public void again(){
        scoreDisplay.text = "circle game";
        // aiInfo is shown again because CircleScript hides it on every human pickup.
        aiInfo.gameObject.SetActive(true);
        gameoverscreen.SetActive(false);
        if(human){
            // The player triangle is reactivated because PlayerScript.Kill deactivates it on lava
            // contact. Velocity and spin are zeroed so that no momentum carries into the new
            // round.
            triangle.SetActive(true);
            triangle.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            triangle.GetComponent<Rigidbody2D>().angularVelocity = 0f;
            triangle.transform.localPosition = new Vector3 (-1.25f, 0.39f, -5.84f);
            triangle.transform.localRotation = Quaternion.identity;
            Transform[] children = gameObject.transform.parent.GetComponentsInChildren<Transform>();

            foreach (Transform child in children)
            {
                if(child.gameObject.name == "Circle"){
                    Destroy(child.gameObject);
                }  
            }
            score = 0;
            spawner.Spawn();
        }else{
            // The AI triangle is never deactivated by the lava, so only its motion and pose are
            // reset.
            aitriangle.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            aitriangle.GetComponent<Rigidbody2D>().angularVelocity = 0f;
            aitriangle.transform.localPosition = new Vector3 (0, 0, 0);
            aitriangle.transform.localRotation = Quaternion.identity;
            Transform[] children = gameObject.transform.parent.GetComponentsInChildren<Transform>();

            foreach (Transform child in children)
            {
                if(child.gameObject.name == "Circle"){
                    Destroy(child.gameObject);
                }  
            }
            score = 0;
            spawner.Spawn();
        } 
        
    }
    /// <summary>
    /// AI-only reset without the UI changes; called once from AIGo.Start.
    /// </summary>
    public void againinit(){
        aitriangle.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        aitriangle.GetComponent<Rigidbody2D>().angularVelocity = 0f;
        aitriangle.transform.localPosition = new Vector3 (0, 0, 0);
        aitriangle.transform.localRotation = Quaternion.identity;
        Transform[] children = gameObject.transform.parent.GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if(child.gameObject.name == "Circle"){
                Destroy(child.gameObject);
            }  
        }
        score = 0;
        spawner.Spawn();
    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.I)){
            // again runs before the flag flips, so it resets the arena for the mode being left.
            // The message set below then replaces the text that again wrote.
            again();
            if(human){
                human = false;
                setDisplay("circlesmasher active");
                aitriangle.SetActive(true);
                triangle.SetActive(false);
            }else{
                human = true;
                setDisplay("Human Mode");
                aitriangle.SetActive(false);
                triangle.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Builds the path from the root down by prepending each parent's name. For example, a Circle
    /// under root Arena gives /Arena/Circle.
    /// </summary>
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
