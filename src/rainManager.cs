using System;
using UnityEngine;

[Serializable]
public class rainManager : MonoBehaviour
{
    private bool isRaining = false;

    // Use this for initialization
    public void Start () 
    {
    
    }

    // Update is called once per frame
    public void Update () 
    {
    
    }
}
