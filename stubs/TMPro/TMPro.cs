// Placeholder for TextMesh Pro: only its namespace is imported by the scripts, nothing of it is used.
namespace TMPro
{
    public class TextMeshProUGUI
    {
    }
}
