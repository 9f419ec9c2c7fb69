// Stand-in for NGUI's UILabel: a component holding the text and colour it would draw.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}
