// Stand-in for TextMesh Pro's TextMeshProUGUI (TMPro).
using UnityEngine;

namespace TMPro;

public class TextMeshProUGUI : Behaviour
{
    public string text = "";
    public Color color = Color.white;
    public RectTransform rectTransform => transform as RectTransform;
}
