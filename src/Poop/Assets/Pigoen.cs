/*
 * Drives one bird: while GameManager.jeuEnCours is true it moves sideways at vitesse and randomly
 * drops a random prefab from tacosArray at SpawnZone; once the game stops it halts and its
 * animation freezes.
 */
using UnityEngine;

public class Pigoen : MonoBehaviour
{
    //tableau de prefabs
    public GameObject[] tacosArray;

    public float frequenceDeLancerDOeufParSeconde;
    //pour transformer en frequence dans le temps
    private float frequenceDeLancerDOeufParImage;

    public int vitesse;

    public GameObject SpawnZone;

    private Rigidbody2D rigidBody;
    private Animator anime;

    void Start()
    {
        anime = GetComponent<Animator>();    
        rigidBody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // mouvement du pigeon

        if (GameManager.jeuEnCours)
        {
            rigidBody.velocity = Vector3.right * vitesse;

            frequenceDeLancerDOeufParImage = frequenceDeLancerDOeufParSeconde * Time.deltaTime;
            // Per-frame chance from the per-second rate: 0.5 per second at a deltaTime of 0.02
            // gives 0.01, about one drop every two seconds.
            if (Random.value < frequenceDeLancerDOeufParImage)
            {
                print("Lancez un oeuf !");
                GameObject eggSpawn = Instantiate(tacosArray[UnityEngine.Random.Range(0, tacosArray.Length)]);
                eggSpawn.transform.position = SpawnZone.transform.position;
            }

        }
        else
        {
            rigidBody.velocity = Vector3.zero;
            anime.enabled = false;

        }
    }
}
