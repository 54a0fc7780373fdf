// Stand-in for Unity's Camera: an orthographic mapping between world and screen points; nothing is rendered.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        public float orthographicSize { get; set; } = 1f;

        public static Camera main
        {
            get
            {
                foreach (GameObject root in EngineLoop.Roots)
                {
                    foreach (Camera camera in root.GetComponentsInChildren<Camera>())
                    {
                        if (camera.enabled)
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }

        float PixelsPerUnit
        {
            get { return Screen.height * rect.height / (2f * orthographicSize); }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            return new Vector3(Screen.width * (rect.x + rect.width / 2f) + local.x * PixelsPerUnit, Screen.height * (rect.y + rect.height / 2f) + local.y * PixelsPerUnit, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 local = new Vector3((position.x - Screen.width * (rect.x + rect.width / 2f)) / PixelsPerUnit, (position.y - Screen.height * (rect.y + rect.height / 2f)) / PixelsPerUnit, position.z);
            return transform.TransformPoint(local);
        }
    }
}
