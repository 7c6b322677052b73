using UnityEngine;

/// <summary>
/// Holds the two prop prefabs set in the inspector and has no behaviour of its own.
/// </summary>
public class PropManger : MonoBehaviour
{
    [Header("Prop")]
    public GameObject maxProp;
    public GameObject TimeProp;

    // Start is called before the first frame update
    void Start()
    {
       
        
    }

    // Update is called once per frame
    void Update()
    {
        

    }
}
