using System.Collections.Generic;
using UnityEngine; 
 
public class Gameo : MonoBehaviour
{
    public int a;
    public List<int> list = new List<int>();
    public Dictionary<string,int> dic = new Dictionary<string, int>();
    public string str;
    // Start is called before the first frame update
    void Start()
    {
        
    }

 

    // Update is called once per frame
    void Update()
    {
        
    }
}

 

public class ScriptObjT : ScriptableObject
{
    public string str;
    public int intnum;
    public List<int> list;
    public Dictionary<string, string> dic;
}
