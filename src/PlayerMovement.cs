/*
 * Moves a rigidbody player from axis input in physics steps, and turns the player and camera from
 * mouse input each frame. Yaw rotates the whole body, while pitch is stored separately and applied
 * to the camera and light only. Start locks and hides the cursor for play.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] private Rigidbody rb;
    [SerializeField] private Transform playerCamera;  
    [SerializeField] GameObject playerLight;
    [SerializeField] private float mouseSensitivity;
    
    private float xRotation = 0f;

    void Start()
    {
        // Nasconde il mouse 
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    /// <summary>
    /// Movement sets rigidbody velocity, so it runs in the physics step.
    /// </summary>
    void FixedUpdate()
    {
        MovePlayer();
        
    }

    void Update()
    {
        LookAround();
    }

    private void MovePlayer()
    {
        float moveHorizontal = Input.GetAxis("Horizontal");
        float moveVertical = Input.GetAxis("Vertical");

        // Movimento basato sull'orientamento del giocatore
        Vector3 direction = transform.right * moveHorizontal + transform.forward * moveVertical;

        // Limita la velocità diagonale
        if (direction.magnitude > 1f)
        {
            // Diagonal input such as (1, 1) has a magnitude of about 1.414, and normalizing it to
            // 1 keeps diagonal speed equal to straight speed.
            direction.Normalize();
        }

        // Imposta la velocità per il movimento
        if (moveHorizontal != 0f || moveVertical != 0f) { 
        // Vertical velocity is kept so gravity and falling still apply. Velocity is only written
        // while there is input, so on release the body keeps its last horizontal velocity until
        // physics slows it.
        rb.velocity = new Vector3(direction.x * speed, rb.velocity.y, direction.z * speed);


            // The footstep source is started only when it is silent, so holding a key does not
            // restart it every step.
            if (!AudioManager.inst.AudioList[1].isPlaying)
            AudioManager.inst.AudioList[1].Play();


        }


        // Falling to a height of -18 or lower moves the player back to (0, 1, 0).
        if (transform.position.y <= -18)
        {
            Debug.Log("Player fell, resetting position.");
            transform.position = new Vector3(0, 1, 0);
        }
    }

    private void LookAround()
    {
        // Cattura il movimento del mouse
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

        // Ruota il personaggio sull'asse Y
        transform.Rotate(Vector3.up * mouseX);

        // Ruota la camera sull'asse X
        xRotation -= mouseY;
        // Pitch is clamped to straight up and straight down.
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);
        playerCamera.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
        // The light copies the camera pitch so it points where the player looks.
        playerLight.transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);

    }

    /// <summary>
    /// Runs in the editor and fills the rigidbody from this object when the field is empty.
    /// </summary>
    void OnValidate()
    {
        if (rb == null)
        {
            rb = GetComponent<Rigidbody>();
        }

        if (playerCamera == null)
        {
            Debug.LogError("Player camera reference is missing!");
        }

    }
}
