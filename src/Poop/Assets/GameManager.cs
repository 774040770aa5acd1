using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

    //score et combo
    public static int score;
    /// <summary>
    /// Combo starts at 1 so the first tacos is worth 5 points, not 0.
    /// </summary>
    public static int combo = 1;
    public static bool jeuEnCours;

    // référence vers des classs dont on a besoin en plus
    public UIManager uiManager;
    public GameObject pigeon;
    public float dureeDeJeu;
    public static float tempsDeJeuRestant;

    // fréquence d'apparition des pigeon
    public float frequenceDApparitionDesPigeonParSeconde;
    private float timerDeDebut;
    private float frequenceDApparitionDesPigeonParImage;

    private GameObject tacos;
    

    // Start is called before the first frame update
    void Start()
    {
        // Statics survive a scene reload, so Start resets them for each replay.
        score = 0;
        combo = 1;

        jeuEnCours = false;

        //comment trouver un object par son nom et creer si il n'existe pas
        tacos = GameObject.Find("Tacos");
        if (tacos == null)
        {
            tacos = new GameObject("Tacos");
        }
        

    }


    // Update is called once per frame
    void Update()
    {
        //apparition du pigeon
        if (jeuEnCours)
        {
            // Spawn chance for this frame, e.g. 0.5 per second at 60 fps gives about 0.0083. Above
            // 1 it caps at one pigeon per frame.
            frequenceDApparitionDesPigeonParImage = frequenceDApparitionDesPigeonParSeconde * Time.deltaTime;
            if (Random.value < frequenceDApparitionDesPigeonParImage)
            {
                //faire apparaitre un pigeon
                print("Apparition d'un pigeon !");
                if (Random.value < 0.5f)
                {
                    GameObject apparitionPigeon = Instantiate(pigeon, new Vector3(-25, 3, 0), Quaternion.identity);
                    // The left-side pigeon keeps its positive speed and flips its sprite, held on
                    // child 0.
                    apparitionPigeon.transform.GetChild(0).GetComponent<SpriteRenderer>().flipX = true;
                }
                else
                { 
                    GameObject apparitionPigeon = Instantiate(pigeon, new Vector3(25, 3, 0), Quaternion.identity);
                    // A negative speed makes the right-side pigeon fly left.
                    apparitionPigeon.GetComponent<Pigoen>().vitesse = -2;
                }
            }
            


            //timer du jeu
            if (Time.time - timerDeDebut < dureeDeJeu)
            {
                //le jeu est en cours
                tempsDeJeuRestant = dureeDeJeu - (Time.time - timerDeDebut);
                // Rounded to whole seconds for the chrono display.
                tempsDeJeuRestant = Mathf.Round(tempsDeJeuRestant);
            }
            else
            {
                //fin de partie
                EndGame();
            }
        }

    }

    //voici une méthode qui sert de connecteur pour le UIManager
    public void LancementDePartie()
    {
        // Game time counts from the start click, not from scene load.
        timerDeDebut = Time.time;

        jeuEnCours = true;
    }
    
    private void EndGame()
    {
        print("fin de partie");
        // Clearing the flag first stops spawns and freezes every pigeon next frame, and stops
        // EndGame from running again.
        jeuEnCours = false;
        uiManager.FinDePartie();
    }
}
