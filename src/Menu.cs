/*
 * Play opens the level list; the red back button destroys the AdMobManager singleton object, then
 * loads another main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Menu : MonoBehaviour
{
   
    public void PlayBtn()
    {
       
       
        SceneManager.LoadScene("Level_red");
    }
    public void OnRedBackBtn()
    {
        Destroy(AdMobManager._AdMobInstance.gameObject);
        SceneManager.LoadScene("Mainmenu_redhappy");
        
    }
}
