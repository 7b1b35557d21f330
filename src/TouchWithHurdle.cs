using UnityEngine;
using UnityEngine.SceneManagement;




public class TouchWithHurdle : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Only a collider tagged exactly "Train" destroys this object, and other tags are ignored.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Train")
        {
            Destroy(gameObject);
        }
    }
}
