/*
 * Hides its own GameObject 1.4 seconds after it starts.
 */
using UnityEngine;

public class Info : MonoBehaviour
{
    private void Start()
    {
        // Renaming Hide means updating this string too.
        Invoke("Hide", 1.4f);
    }

    private void Hide()
    {
        this.gameObject.SetActive(false);
    }

    private void Update() { }
}
