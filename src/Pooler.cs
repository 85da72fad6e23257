using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Pool of inactive cube copies that Player draws from for its trail.
/// </summary>
public class Pooler : MonoBehaviour
{
    public static Pooler pooler;

    public int noOfCubes;
    public GameObject[] cubes;
    public GameObject cube;

    public Material[] materials;

    // [HideInInspector] : public, tapi disembunyikan dari inspector:
    [HideInInspector]
    public GameObject last;
    [HideInInspector]
    public GameObject secLast;
    [HideInInspector]
    public GameObject thirdLast;
    [HideInInspector]
    public GameObject fourthLast;

    private void Awake()
    {
        // Singleton: hanya satu Pooler yang dipakai:
        if (pooler != null)
        {
            // Destroy GameObject yg nempel Pooler:
            Destroy(gameObject);
            return;
        }

        // Only the first Pooler is kept. Any later one destroys its own GameObject before touching
        // the prefab.
        pooler = this;

        // The template is changed here in Awake, before Start copies it, so every pooled cube gets
        // this level's scale and material. Other build indexes leave it unchanged. Index 5 needs
        // at least five materials.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            // Cube size and material per level:
            cube.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            cube.GetComponent<Renderer>().material = materials[0];
        }
        else if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            cube.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
            cube.GetComponent<Renderer>().material = materials[1];
        }
        else if (SceneManager.GetActiveScene().buildIndex == 3)
        {
            cube.transform.localScale = new Vector3(0.13f, 0.13f, 0.13f);
            cube.GetComponent<Renderer>().material = materials[2];
        }
        else if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            cube.transform.localScale = new Vector3(0.13f, 0.13f, 0.13f);
            cube.GetComponent<Renderer>().material = materials[3];
        }
        else if (SceneManager.GetActiveScene().buildIndex == 5)
        {
            cube.transform.localScale = new Vector3(0.12f, 0.12f, 0.12f);
            cube.GetComponent<Renderer>().material = materials[4];
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // With noOfCubes at 0, GetNextCube always returns null.
        cubes = new GameObject[noOfCubes];

        // Instantiate noOfCubes cubes, all inactive:
        for (int i = 0; i < noOfCubes; i++)
        {
            cubes[i] = Instantiate(cube);
            cubes[i].SetActive(false);
        }
    }

    public GameObject GetNextCube()
    {
        // To store the cube:
        GameObject c = null;

        // Mencari cube pertama yg tidak aktif di hierarchy:
        for (int i = 0; i < noOfCubes; i++)
        {
            // A cube counts as free while it is inactive, so deactivating it puts it back in the
            // pool.
            if (!cubes[i].activeInHierarchy)
            {
                c = cubes[i];
                break;
            }
        }

        // The history shifts even when no cube was found, so last can become null.
        fourthLast = thirdLast;
        thirdLast = secLast;
        secLast = last;
        last = c;

        // return cube tsb:
        return c;
    }
}
