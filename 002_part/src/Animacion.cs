using System.Collections;
using System.Collections.Generic;
using TMPro;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.UI;
using static System.Net.Mime.MediaTypeNames;

public class Animacion : MonoBehaviour
{
    public RectTransform IcS;
    public SpriteRenderer Icon;
    public Sprite[] sprites;

    public void acttext(int p) 
    {
        IcS.GetComponentInChildren<TMP_Text>().text = sprites[p].name;
        Icon.sprite = sprites[p];
        StartCoroutine(nt(IcS.GetComponentInChildren<TMP_Text>().text));

        IEnumerator nt(string txt) 
        {
            IcS.gameObject.GetComponent<Animacion>().BuscarTextoHijoPorNombre(this.transform.GetChild(0).name);
          
            yield return null;
        }
    }
    public TMP_Text BuscarTextoHijoPorNombre(string nombre)
    {
        int numberOfChildren = transform.childCount;

        for (int i = 0; i < numberOfChildren; i++)
        {
            Transform child = transform.GetChild(i);

            if (child.name == nombre)
            {
                TMP_Text textoHijo = child.GetComponent<TMP_Text>(); // Obtener el componente de texto
                if (textoHijo != null)
                {
                    return textoHijo; // Retornar el texto encontrado
                }
            }
        }

        Debug.LogWarning("No se encontró ningún objeto hijo con el nombre: " + nombre);
        return null; // Si no se encuentra ningún hijo con el nombre dado
    }

}
