using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Fields hold the star objects and a text; the class has no logic.
/// </summary>
public class CombatUI : MonoBehaviour
{
    public GameObject[] Star;
    public Text text;
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
    }
}
