using UnityEngine;

public class CollectibleItme : MonoBehaviour {
    public GameObject Collectible;
    // Use this for initialization
    void Start ()
    {
   
    }
	
	// Update is called once per frame
	void Update ()
    {
   
    }
    public void CollectibleItmeBtnClick()
    {
        // The object name must look like "x-N"; N is the 1-based picture slot, and a missing part
        // throws.
        string[] name = this.name.Split('-');        
        Collectible.GetComponent<Collectible>().tujianInfo(int.Parse(name[1]));
    }

}
