using UnityEngine;

public class QuitControll : MonoBehaviour
{
    public GameObject QuitPanel;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Close and Cancel both only hide the panel.
    /// </summary>
    public void OnCloseBtnClick()
    {
        QuitPanel.SetActive(false);
    }

    public void OnCancleBtnClick()
    {
        QuitPanel.SetActive(false);
    }

    public void OnQuitBtnClick()
    {
        // Has no effect in the editor.
        Application.Quit();
    }
}
