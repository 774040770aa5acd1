using UnityEngine;

public class Personege : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
   
    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Anything entering the trigger is destroyed, even while no game is running.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        //pour tester si c'est bien du tacos
        if (GameManager.jeuEnCours)
        {

            // Points use the combo before it is raised: combo 3 gives 15 points, then becomes 4.
            if (col.transform.tag == "Tacos")
            {
                GameManager.score += 5*GameManager.combo;
                GameManager.combo++;
            }

            //si poop alors le combo se réinitialise
            if(col.transform.tag == "Poop")
            {
                GameManager.combo = 1;
            }

        }
        

        //du coup le tacos disparrait
        Destroy(col.gameObject);
    }
}
