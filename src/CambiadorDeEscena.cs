/*
 * Either loads the gameplay scene or switches to story mode by showing the story canvas, starting
 * StoryMode and hiding the papers and particles.
 */
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class CambiadorDeEscena : MonoBehaviour
{
    public string GameplayScene;
    //story
    public GameObject canvSt;
    public StoryMode st;
    //papers
    public GameObject canvPaps;
    //particles
    public GameObject partic;

    public void CambiarEscena()
    {
       
            // GameplayScene must name a scene that is included in the build settings.
            SceneManager.LoadScene(GameplayScene);
       
    }
    public void ActivaStory() 
    {
        canvSt.SetActive(true);
        st.GetComponentInParent<StoryMode>().doUrThing();
        canvPaps.SetActive(false);
        partic.SetActive(false);
    }
}
