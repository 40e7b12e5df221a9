// Stand-in for NGUI 2.x UICamera: the component on the UI camera that turns touches into OnPress/OnClick
// messages. Here the host delivers those messages itself (to the touched object, in UICamera's order),
// so the component only marks the camera.
using UnityEngine;

public class UICamera : MonoBehaviour
{
}
