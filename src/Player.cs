using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// Moves the ball, lays a trail of pooled cubes along its path, and reacts to tiles, the win point,
/// the camera trigger and crowns.
/// </summary>
public class Player : MonoBehaviour
{
    Rigidbody rb;
    public bool isTap;
    public bool isChangeDirection;
    public int moveNowCount;

    float timeToSpawnNext;

    public Vector3 startCubePosition;
    public Vector3 endCubePosition;

    public Vector3 destinationPosition;

    public GameObject circle;
    public GameObject hand;

    public float spawnRate = 0.02f;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        // Keeps the spawn point; endCubePosition is filled in only when a white tile is hit.
        startCubePosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // OnClick:
        if (Input.GetMouseButtonDown(0))
        {
            // OnClick && Initialy(-> moving): di default posisi 0, jadi begitu di klik langsung move lurus:
            if (moveNowCount == 0)
            {
                // The first click only starts the ConstantForce push and hides the hint objects.
                // Later clicks never reach this branch.
                GetComponent<ConstantForce>().enabled = true;
                moveNowCount++;
                circle.SetActive(false);
                hand.SetActive(false);
            }
            // Rotate:
            else
            {
                // Only sets a flag. FixedUpdate reads and clears it, so a click between physics
                // steps still turns the ball once.
                isTap = true;
            }
        }

        

    }

   

    // FixedUpdate is called at a fixed interval per frame
    void FixedUpdate()
    {
        // Check if game over/Level Complete:
        if (Manager.m.isLevelComplete || Manager.m.isGameOver)
        {
            // Returning here also skips the velocity reset, turning and cube spawning, so nothing
            // moves or spawns after a win or loss.
            return;
        }

        // Get velocity in ballrigid body let's to be zero, because there is a force every frame -> movement -:> that's why there is a delay:
        rb.velocity = new Vector3(0, 0, 0);

        // Logic move: rotation berdasarkan isTap + isChangeDirection: karena awal isChangeDirection == false -> if lgsg rotation: 0 -> posnya rotate nolak balik klo di klik:
        // Jadi awal player game move 0 derajat tapi klo di klik dia rotation kedepan lalu return lagi ke 0 arah bawah dan linear:
        if (!EventSystem.current.currentSelectedGameObject && isTap)
        {
            // Each tap swaps the heading between 0 and -90 degrees of yaw.
            if (isChangeDirection == true)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
                isChangeDirection = false;
            }
            else if (isChangeDirection == false)
            {
                transform.rotation = Quaternion.Euler(0, -90, 0);
                isChangeDirection = true;
            }

            // Cleared only in this branch. A tap made while a UI object is selected stays pending
            // until nothing is selected.
            isTap = false;
        }

        // Timer to spawn next:
        timeToSpawnNext += Time.deltaTime;

        // Time.deltaTime is the fixed step here. At most one cube spawns per step, so a spawnRate
        // below the step still gives one cube per step.
        if (timeToSpawnNext > spawnRate)
        {
            GameObject g = Pooler.pooler.GetNextCube();
            // GetNextCube returns null when every pooled cube is active. The timer still resets,
            // so that slot is skipped.
            if (g)
            {
                g.SetActive(true);
                // Copying the ball's current pose makes the cubes form the trail behind it.
                g.transform.position = transform.position;
                g.transform.rotation = transform.rotation;
            }

            timeToSpawnNext = 0;
        }

    }

    // This trigger test method is called whenever the attached object enters a trigger collider:
    private void OnTriggerEnter(Collider other)
    {
        // Untuk white tiling:
        if (other.CompareTag("White Tile") || other.CompareTag("Platform"))
        {
            // Check if object r white tiling: aktifkan animation:
            if (other.GetComponent<Animasion>())
            {
                other.GetComponent<Animasion>().enabled = true;
            }
        }

        // Matched by object name, so renaming that object stops the win from triggering.
        if (other.name.Equals("WinPoint"))
        {
            // If is no gameover: winning will happen: not a useless winning:
            if (!Manager.m.isGameOver)
            {
                GetComponent<AudioSource>().Play();
                // Turns off the camera's audio so the win sound plays on its own.
                Camera.main.GetComponent<AudioSource>().enabled = false;
                Manager.m.LevelComplete();
            }
        }

        if (other.name.Equals("CameraFollow"))
        {
            Manager.m.isCameraFollow = false;
        }

        if (other.CompareTag("Crown"))
        {
            // The crown is parented to the ball so it moves with it. For levels other than 1–5 it
            // keeps its world pose, because the switch below has no default.
            other.transform.SetParent(transform);

            switch (Manager.m.currentLevel)
            {
                case 1:
                    other.transform.localPosition = new Vector3(0, 0.5f, 0);
                    other.transform.localEulerAngles = new Vector3(90, 0, 0);
                    other.transform.localScale = new Vector3(550, 550, 550);
                    break;
                case 2:
                    other.transform.localPosition = new Vector3(0, 0.5f, 0);
                    other.transform.localEulerAngles = new Vector3(90, 0, 0);
                    other.transform.localScale = new Vector3(650, 650, 650);
                    break;
                case 3:
                    other.transform.localPosition = new Vector3(0, 0.5f, 0);
                    other.transform.localEulerAngles = new Vector3(90, 0, 0);
                    other.transform.localScale = new Vector3(550, 550, 550);
                    break;
                case 4:
                    other.transform.localPosition = new Vector3(-0.03f, 0.53f, 0.03f);
                    other.transform.localEulerAngles = new Vector3(90, 0, 0);
                    other.transform.localScale = new Vector3(550, 550, 550);
                    break;
                case 5:
                    other.transform.localPosition = new Vector3(0.003f, 0.44f, -0.09f);
                    other.transform.localEulerAngles = new Vector3(90, 0, 0);
                    other.transform.localScale = new Vector3(550, 550, 550);
                    break;
            }

        }
    }

    // This function is called when this Collider hits another Collider:
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("White Tile"))
        {
            endCubePosition = transform.position;

            // Stop camera:
            Manager.m.isCameraFollow = false;

            // Show notif GameOver UI: cuma saat command nya gameover aja dan bukan command yg menunjukkan bhwa loe lvl komplit:
            if (!Manager.m.isLevelComplete)
            {
                // Guarded so that hitting a white tile after the level is complete does not also
                // trigger game over.
                Manager.m.GameOver();
            }
        }
    }
    
}
