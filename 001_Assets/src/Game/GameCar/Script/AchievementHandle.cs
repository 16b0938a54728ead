using UnityEngine;

namespace CarName
{
    public class AchievementHandle : MonoBehaviour {

        int DestoryCarNum = 0;
        
	    // Use this for initialization
	    void Start () {
	
	    }
	
	    // Update is called once per frame
	    void Update () {
	
	    }
    }
}
