using TMPro;
using UnityEngine;

public class poopBehavior : MonoBehaviour
{
    void Awake()
    {
        Destroy(gameObject, 60);
    }

    // Update is called once per frame
    void Update()
    {
        // Shrinks by 0.7 per axis over 60 s, matching the Destroy delay. A start below 0.7 reaches
        // negative scale first.
        gameObject.transform.localScale -= new Vector3(0.7f / 60f, 0.7f / 60f, 0.7f / 60f) * Time.deltaTime;

    }
}
