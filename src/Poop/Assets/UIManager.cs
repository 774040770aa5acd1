using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    //menu principal, menu de fin, et le Canvas qui a HUD du score pendant le jeu
    public GameObject menuPrincipal;
    public GameObject menuDeFin;
    public GameObject gamePoints;

    //le GameManager
    public GameManager gameManager;

    //les textes d'affichage
    //un pour le score et un pour le combo
    public Text scoreText;
    public Text comboText;
    public Text chronoText;

    //autre pour le score final
    public Text scoreFinalText;

    // Start is called before the first frame update
    void Start()
    {
        // Only the main menu shows at load. The HUD and end menu wait for their clicks.
        gamePoints.SetActive(false);
        menuDeFin.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //mettre a jour le score, le combo et le chrono
        scoreText.text = "Score: " + GameManager.score.ToString();
        // The texts refresh every frame from the static fields, menus included.
        comboText.text = "Combo: x" + GameManager.combo.ToString();
        chronoText.text = "Chrono: " + GameManager.tempsDeJeuRestant.ToString();
    }

    //on clique bouton start
    public void StartClick()
    {
        print("StartClick");

        //lancement de la partie
        gameManager.LancementDePartie();

        //menu principale a false
        menuPrincipal.SetActive(false);
        //gamePoints a true
        gamePoints.SetActive(true);
    }

    //méthode de fin de partie
    public void FinDePartie()
    {
        //meunu de fin a true
        menuDeFin.SetActive(true);
        //afficher le score final
        scoreFinalText.text = "Score Final: " + GameManager.score.ToString();
    }

    //on clique bouton restart
    public void ReplayClick()
    {
        print("restart game");
        // A reload is the only reset path: GameManager.Start clears the static score and combo.
        // The scene must be in the build settings.
        SceneManager.LoadScene("game");
    }

    //on clique bouton quitter
    public void ExitClick()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
}
