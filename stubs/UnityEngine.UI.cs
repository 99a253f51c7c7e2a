// Stand-in for Unity's UI (UnityEngine.UI): its parts only hold their values.
namespace UnityEngine.UI;

public class Text : MonoBehaviour
{
    public string text = "";
}

public class Image : MonoBehaviour
{
    public float fillAmount = 1;
}

public class Slider : MonoBehaviour
{
    public float value;
    public void SetValueWithoutNotify(float input) => value = input;
}
