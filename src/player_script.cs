/*
 * Drives a CharacterController player whose WASD movement is remapped by the yaw of cam_angle,
 * adds gravity or ladder climbing, and moves three platforms while the player stands in named pad
 * triggers. Touching hazards or enemies, or pressing K, costs a life and restores the spawn state.
 * The static life count is shared with the menu, intro and end scripts, which set it to 3 before
 * loading a scene. Reaching the goal loads "win", and running out of lives loads "lose".
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class player_script: MonoBehaviour
{
    private CharacterController characterController;
    /// <summary>
    /// It is static, so it survives scene loads. OnGUI draws it, and Update loads "lose" once it is
    /// 0 or below.
    /// </summary>
    public static int player_life = 3;
    public Transform cam_angle;
    float player_speed = 2.5f;
    float gravity = 20.0f;
    float platform_speed = 0.5f;
    
    /// <summary>
    /// This yaw is applied at the start of Update, so a WASD turn shows on the next frame. It
    /// starts at 90, the same value every respawn restores.
    /// </summary>
    Vector3 player_angle= new Vector3(0f, 90f, 0f);
    /// <summary>
    /// It is kept between frames, so horizontal velocity and fall speed carry over while airborne.
    /// It is rebuilt only on grounded frames.
    /// </summary>
    Vector3 moveDirection = Vector3.zero;

    public Transform platform1;
    public Transform ladder1;
    public Transform platform2;
    public Transform ladder2;
    public Transform platform3;
    /// <summary>
    /// Set while inside the trigger named ladder and cleared on exit. It switches the vertical
    /// speed from gravity to the climb axis.
    /// </summary>
    bool isladder;
 
    
    // Start is called before the first frame update
    void Start()
    {
        // The component must be on the same object; Update uses it without a null check.
        characterController = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {   
        // The yaw is sorted into four 90° sectors that decide how input axes map onto world x and
        // z.
        float camera_angley = cam_angle.transform.eulerAngles.y;
        transform.eulerAngles = player_angle;
        if (characterController.isGrounded == true)
        {
            // This sector is centred on 0 and wraps past 360, so the axes map directly: Horizontal
            // goes to x and Vertical goes to z.
            if (camera_angley < 45.0f || camera_angley >= 315.0f)
            {
                moveDirection = new Vector3(Input.GetAxis("Horizontal"),0.0f,Input.GetAxis("Vertical") );
                if (Input.GetKey(KeyCode.W))
                {
                    player_angle = new Vector3(0.0f, 0.0f, 0.0f);
                }
                else if (Input.GetKey(KeyCode.S))
                {                 
                    player_angle = new Vector3(0.0f, 180.0f, 0.0f);
                }
                else if (Input.GetKey(KeyCode.A))
                {           
                    player_angle = new Vector3(0.0f, 270.0f, 0.0f);
                }
                else if (Input.GetKey(KeyCode.D))
                {           
                    player_angle = new Vector3(0.0f, 90.0f, 0.0f);
                }
            }
            else if (camera_angley >= 45.0f && camera_angley < 135.0f)
            {
                // With the camera turned about 90°, forward input goes to +x and right input to
                // -z. For example, yaw 100 with Vertical 1 and Horizontal 0 gives (1, 0, 0) before
                // scaling.
                moveDirection = new Vector3(Input.GetAxis("Vertical"), 0.0f, -Input.GetAxis("Horizontal"));
                if (Input.GetKey(KeyCode.W))
                {              
                    player_angle = new Vector3(0.0f, 90.0f, 0.0f);
                }
                else if (Input.GetKey(KeyCode.S))
                {                
                    player_angle = new Vector3(0.0f, 270.0f, 0f);
                }
                else if (Input.GetKey(KeyCode.A))
                {           
                    player_angle = new Vector3(0.0f, 0.0f, 0.0f);
                }
                else if (Input.GetKey(KeyCode.D))
                {           
                    player_angle = new Vector3(0.0f, 180.0f, 0.0f);
                }          
            }
            else if (camera_angley >= 135.0f && camera_angley < 225.0f)
            {
                // The camera faces about 180°, so both axes are negated.
                moveDirection = new Vector3( -Input.GetAxis("Horizontal"), 0.0f, -Input.GetAxis("Vertical"));
                if (Input.GetKey(KeyCode.W))
                {             
                    player_angle = new Vector3(0, 180.0f, 0.0f);
                }
                else if (Input.GetKey(KeyCode.S))
                {                 
                    player_angle = new Vector3(0.0f, 0.0f, 0f);
                }
                else if (Input.GetKey(KeyCode.A))
                {          
                    player_angle = new Vector3(0.0f, 90.0f, 0f);
                }
                else if (Input.GetKey(KeyCode.D))
                {       
                    player_angle = new Vector3(0.0f, 270.0f, 0f);
                }               
            }
            else
            {
                // The else covers yaw from 225 to 315: forward goes to -x and right to +z.
                moveDirection = new Vector3(-Input.GetAxis("Vertical"), 0.0f, Input.GetAxis("Horizontal"));
                if (Input.GetKey(KeyCode.W))
                { 
                    player_angle = new Vector3(0f, 270.0f, 0f);
                }
                else if (Input.GetKey(KeyCode.S))
                {               
                    player_angle = new Vector3(0.0f, 90.0f, 0f);
                }
                else if (Input.GetKey(KeyCode.A))
                {              
                    player_angle = new Vector3(0.0f, 180.0f, 0f);
                }
                else if (Input.GetKey(KeyCode.D))
                {             
                    player_angle = new Vector3(0.0f, 0.0f, 0f);
                }               
            }
            // Scaling happens only when grounded, and moveDirection is rebuilt there with y of 0.
            // Gravity then adds a small negative y, which keeps pressing the controller down.
            moveDirection *= player_speed;
        }
        // On a ladder, the climb axis replaces the vertical speed, so gravity does not build up.
        // Off it, gravity subtracts 20 × deltaTime each frame, for example 0.4 per frame at 50
        // fps.
        if(isladder == true)
        {
            moveDirection.y = Input.GetAxis("climb") * player_speed;
        }
        else
        {
            moveDirection.y -= gravity * Time.deltaTime;
        }
        // Move expects a displacement, so the velocity is scaled by the frame time.
        characterController.Move(moveDirection * Time.deltaTime);
        if(Input.GetKeyDown("escape"))
        {
            Application.Quit();
        }
        // K costs a life and runs the same reset as a hazard or enemy hit.
        if(Input.GetKeyDown(KeyCode.K))
        {
            player_life -=1;

            // The spawn position and platform heights must match the copies in OnTriggerEnter. The
            // heights equal the lower clamp values used by the down1, down2 and down3 pads.
            transform.position = new Vector3(-6.86f, -0.13f, -6.91f);
            cam_angle.transform.eulerAngles = new Vector3(0f, 0f, 0f);
            player_angle = new Vector3(0f, 90f, 0f);
            platform1.transform.position = new Vector3(platform1.transform.position.x, -4.80f, platform1.transform.position.z);
            platform2.transform.position = new Vector3(platform2.transform.position.x, -2.87f, platform2.transform.position.z);
            platform3.transform.position = new Vector3(platform3.transform.position.x, 0.04f, platform3.transform.position.z);
        }
        // Trigger callbacks run in the physics step before Update, so a life lost there is caught
        // on the same frame.
        if (player_life <= 0)
        {
            SceneManager.LoadScene("lose");
        }
    }
    /// <summary>
    /// Each hit costs one life; hits on the same frame each count, so the count can jump past zero,
    /// which the check in Update still catches.
    /// </summary>
    void OnTriggerEnter(Collider otherObject)
    {
        // Names are compared exactly, so renaming scene objects silently disables these reactions.
        if (otherObject.gameObject.name == "dead")
        {
            player_life -= 1;
            transform.position = new Vector3(-6.86f, -0.13f, -6.91f);
            cam_angle.transform.eulerAngles = new Vector3(0f, 0f, 0f);
            player_angle = new Vector3(0f, 90f, 0f);
            platform1.transform.position = new Vector3(platform1.transform.position.x, -4.80f, platform1.transform.position.z);
            platform2.transform.position = new Vector3(platform2.transform.position.x, -2.87f, platform2.transform.position.z);
            platform3.transform.position = new Vector3(platform3.transform.position.x, 0.04f, platform3.transform.position.z);
        }
        else if (otherObject.gameObject.name == "goal")
        {
            SceneManager.LoadScene("win");
        }
        // A separate if rather than else if. Because the names differ, at most one of the
        // life-losing branches runs per contact.
        if(otherObject.name == "enemy")
        {
            player_life -= 1;
            transform.position = new Vector3(-6.86f, -0.13f, -6.91f);
            cam_angle.transform.eulerAngles = new Vector3(0f, 0f, 0f);
            player_angle = new Vector3(0f, 90f, 0f);
            platform1.transform.position = new Vector3(platform1.transform.position.x, -4.80f, platform1.transform.position.z);
            platform2.transform.position = new Vector3(platform2.transform.position.x, -2.87f, platform2.transform.position.z);
            platform3.transform.position = new Vector3(platform3.transform.position.x, 0.04f, platform3.transform.position.z);
        }
    }
    /// <summary>
    /// Runs every physics step while the player overlaps a trigger. Each named pad moves its
    /// platform by platform_speed × deltaTime and then clamps it. For example, 0.5 × 0.02 moves the
    /// platform 0.01 units per step.
    /// </summary>
    void OnTriggerStay(Collider otherObject)
    {
        
            if(otherObject.gameObject.name == "ladder")
            {
                isladder = true;
            }
            if (otherObject.name == "up1")
            {           
                // The move is in the platform's local space; the clamp below pins the world height
                // at 3.00.
                platform1.transform.Translate(0, platform_speed * Time.deltaTime, 0);
                if(platform1.transform.position.y >= 3.00f)
                {
                    platform1.transform.position = new Vector3(platform1.transform.position.x, 3.00f, platform1.transform.position.z);
                }
            }
        
            if (otherObject.name == "down1")
            {
                platform1.transform.Translate(0, -platform_speed * Time.deltaTime, 0);
                // Lower bounds put the platform back at its spawn height.
                if (platform1.transform.position.y <= -4.8)
                {
                    platform1.transform.position = new Vector3(platform1.transform.position.x, -4.80f, platform1.transform.position.z);
                }
            }
            if (otherObject.name == "up2")
            {
                platform2.transform.Translate(0, platform_speed * Time.deltaTime, 0);
                if (platform2.transform.position.y >= 2.88)
                {
                    platform2.transform.position = new Vector3(platform2.transform.position.x, 2.88f, platform2.transform.position.z);
                }
            }
        
            if (otherObject.name == "down2")
            {
                platform2.transform.Translate(0, -platform_speed * Time.deltaTime, 0);
                if (platform2.transform.position.y <= -2.88)
                {
                    platform2.transform.position = new Vector3(platform2.transform.position.x, -2.87f, platform2.transform.position.z);
                }
            }
            if (otherObject.name == "up3")
            {
                platform3.transform.Translate(0, platform_speed * Time.deltaTime, 0);
                if (platform3.transform.position.y >= 7.55)
                {
                    platform3.transform.position = new Vector3(platform3.transform.position.x, 7.55f, platform3.transform.position.z);
                }
            }
        
            
            if (otherObject.name == "down3")
            {
                platform3.transform.Translate(0, -platform_speed * Time.deltaTime, 0);
                if (platform3.transform.position.y <= 0)
                {
                    platform3.transform.position = new Vector3(platform3.transform.position.x, 0.04f, platform3.transform.position.z);
                }
            }
        
        
    }
    /// <summary>
    /// Leaving the ladder restores gravity. moveDirection.y keeps its last climb value until
    /// gravity wears it down.
    /// </summary>
    void OnTriggerExit(Collider otherObject)
    {
        
            if (otherObject.gameObject.name == "ladder")
            {
                isladder = false;
            }
        
    }
    /// <summary>
    /// OnGUI can run several times per frame. It draws the remaining lives, such as "X3", at a
    /// fixed pixel position in white 50-point text.
    /// </summary>
    void OnGUI()
    {
        GUIStyle font = new GUIStyle();
        font.fontSize = 50;
        font.normal.textColor = Color.white;
        GUI.Label(new Rect(140, 90, 50, 50), "X" + player_life,font);
    }
}
