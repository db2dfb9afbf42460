using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class CambiadorDeEscena : MonoBehaviour
{
    
    public string GameplayScene;
    public GameObject canvSt;
    public StoryMode st;
    public GameObject canvPaps;
    public GameObject partic;
    public void CambiarEscena()
    {
        SceneManager.LoadScene(GameplayScene);
    }
    public void ActivaStory()
    {
        canvSt.SetActive(true);
        st.doUrThing();
        canvPaps.SetActive(false);
    }
}
