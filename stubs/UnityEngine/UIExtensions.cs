// Stand-in for the third-party Unity UI Extensions: the line's points, thickness and colour, the
// circle's colour and the connector's two ends are held, and nothing is drawn.
namespace UnityEngine.UI.Extensions
{
    public class UILineRenderer : Graphic
    {
        public Vector2[] Points { get; set; } = new Vector2[0];
        public float LineThickness { get; set; } = 2;
    }

    public class UICircle : Graphic { }

    public class UILineConnector : Component
    {
        public RectTransform[] transforms = new RectTransform[2];
    }
}
