// Stand-in for NGUI's UISpriteAnimation: the component that flips a sprite through its frames.
// The game only switches it on and off (enabled); there is no atlas here to take frames from.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
}
