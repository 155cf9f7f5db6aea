/*
 * On start, clears the Text component, then a coroutine appends message to it one character at a
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Typetext : MonoBehaviour
{
    public float letterPause;
    public string message;
    public Text textComp;

    // Start is called before the first frame update
    void Start()
    {
        textComp.text = string.Empty;
        StartCoroutine(TypeText());
    }

    // Coroutine
    IEnumerator TypeText()
    {
        foreach (char letter in message.ToCharArray())
        {
            textComp.text += letter;
            // Each letter waits one frame, then letterPause seconds more.
            yield return 0;
            yield return new WaitForSeconds(letterPause);
        }
    }
}
