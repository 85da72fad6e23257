using UnityEngine;

public class Animasion : MonoBehaviour
{
    public Vector3 targetPosition;
    public float speed = 5f;

    // Aktif setelah Player lewat tile ini: tile bergerak pelan ke targetPosition:
    void Update()
    {
        // With speed 5 and deltaTime 0.02, each frame closes a tenth of the remaining gap.
        transform.position = Vector3.Lerp(transform.position, targetPosition, speed * Time.deltaTime);
    }
}
