using UnityEngine;
using UnityEngine.SceneManagement;

public class HBackManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Escape and the back button both return to Main.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Main");
        }
    }

    public void OnBackBtnClick()
    {
        SceneManager.LoadScene("Main");
    }

    public void OnBackBtnMainClick() 
    {
        SceneManager.LoadScene("HopIn");
    
    }

}
