/*
 * Keeps its object alive across scene loads and returns to build index 0 from any scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class SecondMenu : MonoBehaviour
{




    void Start()
    {

        DontDestroyOnLoad(gameObject);
    }
    void Update()
    {
        // Escape is checked every frame, including in scenes loaded later.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }




    }





}
