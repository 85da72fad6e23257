using UnityEngine;
using UnityEngine.SceneManagement;

public class Manager : MonoBehaviour
{
    public static Manager m;

    public bool isGameOver;
    public bool isLevelComplete;
    public bool isCameraFollow = true;
    public int currentLevel;

    public Transform player;
    public GameObject gameOverUI;
    public GameObject levelCompleteUI;

    Vector3 cameraOffset;

    private void Awake()
    {
        // Set in Awake so other scripts' Start methods can reach it.
        m = this;

        currentLevel = SceneManager.GetActiveScene().buildIndex;
    }

    void Start()
    {
        // Jarak kamera dari player saat awal:
        cameraOffset = Camera.main.transform.position - player.position;
    }

    void Update()
    {
        // Camera follow player, sampai Player set isCameraFollow = false:
        if (isCameraFollow)
        {
            // Once following is off, the camera stays where it was last put.
            Camera.main.transform.position = player.position + cameraOffset;
        }
    }

    // Show notif GameOver UI:
    public void GameOver()
    {
        isGameOver = true;
        gameOverUI.SetActive(true);
    }

    // Show notif Level Complete UI:
    public void LevelComplete()
    {
        isLevelComplete = true;
        levelCompleteUI.SetActive(true);
    }
}
