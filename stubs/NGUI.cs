// Stand-in for the NGUI widgets that the scripts use: a label writes its new text to the console.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    string shown;
    public string text
    {
        get => shown;
        set
        {
            shown = value;
            Console.WriteLine(gameObject.name + " text " + value);
        }
    }
}

public class UISprite : MonoBehaviour { }
