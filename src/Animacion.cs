/*
 * Shows a popup announcing the modifier that was just picked. An index selects both a sprite and a
 * caption, and a coroutine then scales the caption up, back down and out, while a separate icon
 * transform grows and shrinks. ModManager.changeMod calls acttext with the same index it used on
 * its modifier list, so indices 0 to 8 pair with those nine modifiers in list order. Any other
 * index shows "Guess it!".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Animacion : MonoBehaviour
{
    public RectTransform IcS;
    public SpriteRenderer Icon;
    public Sprite[] sprites;
    /// <summary>
    /// p indexes sprites directly, so sprites must hold more than p entries, even when p reaches
    /// the fallback caption branch.
    /// </summary>
    public void acttext(int p)
    {
        IcS.gameObject.SetActive(true);
        Icon.sprite = sprites[p];
        if (p == 0)
        {
            StartCoroutine(AnimacionFalsa("We're on a thin ice situation"));
        }
        else if (p == 1)
        {
            StartCoroutine(AnimacionFalsa("Kill HIMself"));
        }
        else if (p == 2)
        {
            StartCoroutine(AnimacionFalsa("One more drink?"));
        }
        else if (p == 3)
        {
            StartCoroutine(AnimacionFalsa("La&A-#â_Äg"));
        }
        else if (p == 4)
        {
            StartCoroutine(AnimacionFalsa("Make your own soundtrack!"));
        }
        else if (p == 5)
        {
            StartCoroutine(AnimacionFalsa("When live give you lemmons..."));
        }
        else if (p == 6)
        {
            StartCoroutine(AnimacionFalsa("Spin to win"));
        }
        else if (p == 7)
        {
            StartCoroutine(AnimacionFalsa("Iddle mode?"));
        }
        else if (p == 8)
        {
            StartCoroutine(AnimacionFalsa("Miauuu!"));
        }
        else
        {
            StartCoroutine(AnimacionFalsa("Guess it!"));
        }
    }
    /// <summary>
    /// The animation runs in three phases of 0.01 s steps. First, TXTSize goes from 1 to 35: the
    /// text grows to a scale of 0.035 by 0.007, and IcS gains 35 × 0.0006 = 0.021. Next, it goes
    /// from 35 down to 25, which is 11 steps: IcS loses 0.0006·35/11 per step, exactly the 0.021 it
    /// gained, and the text ends at 0.025 by 0.005. Last comes a 1 s hold, then the text shrinks to
    /// zero. WaitForSeconds uses scaled time, so a pause freezes the animation.
    /// </summary>
    private IEnumerator AnimacionFalsa(string txt)
    {
        RectTransform texto = GetComponent<RectTransform>();
        TMP_Text TxT = BuscarTextoHijoPorNombre("tee");
        // The text starts collapsed so the first frame of the animation is not shown at full size.
        texto.localScale = new Vector3(0, 0, 1);
        TxT.text = txt;
        float TXTSize = 1f;
        while (TXTSize <= 35)
        {
            IcS.localScale += new Vector3(0.0006f, 0.0006f, 0);
            texto.localScale = new Vector3(0.001f * TXTSize, 0.0002F * TXTSize ,1);
            yield return new WaitForSeconds(0.01f); // tiempo entre pasos
            TXTSize ++;
        }
        TXTSize = 35;
        while (TXTSize >= 25f)
        {
            IcS.localScale -= new Vector3(0.0006f*35/11, 0.0006f*35/11, 0);
            texto.localScale = new Vector3(0.001f * TXTSize, 0.0002F * TXTSize, 1);
            yield return new WaitForSeconds(0.01f); // tiempo entre pasos
            TXTSize--;
        }

        yield return new WaitForSeconds(1f);
        TXTSize = 25f;
        while (TXTSize >= 0f)
        {
            texto.localScale = new Vector3(0.001f * TXTSize, 0.0002F * TXTSize, 1);
            yield return new WaitForSeconds(0.01f); // tiempo entre pasos
            TXTSize--;
        }
        texto.localScale = new Vector3(0.0f, 0.0f, 1f);
    }
    /// <summary>
    /// Searches children, including inactive ones, and returns the first TMP_Text whose name
    /// matches exactly. If none matches, it returns the first one found. If there are no TMP_Text
    /// children at all, the index throws.
    /// </summary>
    public TMP_Text BuscarTextoHijoPorNombre(string nombre)
    {
        TMP_Text[] textos = GetComponentsInChildren<TMP_Text>(true);

        foreach (TMP_Text t in textos)
        {
            if (t.name == nombre)
                return t;
        }

        return textos[0];
    }
}
