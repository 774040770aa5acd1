/*
 * Moves the character toward the cursor while the left mouse button is held during a game: the
 * cursor becomes a world point at the character's depth, go marks it, and the character steps
 * sideways with a sprite for its direction, or shows idle inside the sensitiveForSprite dead zone.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class inputManager : MonoBehaviour
{

    public GameObject personage;

    public Camera MainCamera;
    private Vector3 mousePositionInWorldPoint;

    public float sensitiveForSprite;

    public SpriteRenderer SpriteRenderer;
    public Sprite SpriteIdle;
    public Sprite SpriteLeft;
    public Sprite SpriteRight;

    public float MoveSpeed        ;
    public GameObject go;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (GameManager.jeuEnCours)
        {

            //rajouter ceci pour bouger a la souris
            if (Input.GetMouseButton(0))
            {
                Vector3 mousePosition = Input.mousePosition;
                // Depth from the camera to the character's plane, so the point lands at the
                // character's z; a camera at z -10 and a character at 0 give 10.
                mousePosition.z = personage.transform.position.z - MainCamera.transform.position.z;
                mousePositionInWorldPoint = MainCamera.ScreenToWorldPoint(mousePosition);
                go.transform.position = mousePositionInWorldPoint;
                if (mousePositionInWorldPoint.x < personage.transform.position.x - sensitiveForSprite)
                {
                    SpriteRenderer.sprite = SpriteLeft;
                    // The step is the x share of the full offset direction times MoveSpeed,
                    // applied each frame: an offset of (3, 4) moves 0.6 MoveSpeed.
                    personage.transform.position += (Vector3.right * (mousePositionInWorldPoint - personage.transform.position).normalized.x) * MoveSpeed;
                }
                else if (mousePositionInWorldPoint.x > personage.transform.position.x + sensitiveForSprite)
                {
                    SpriteRenderer.sprite = SpriteRight;
                    personage.transform.position += (Vector3.right * (mousePositionInWorldPoint - personage.transform.position).normalized.x) * MoveSpeed;
                }
                else
                    SpriteRenderer.sprite = SpriteIdle;
                
            }
            else
                SpriteRenderer.sprite = SpriteIdle;

        }
            
    }
}
