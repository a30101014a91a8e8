// Stands in for the Game Center bridge (SocialManageriOS); nothing calls it on Android, so it holds nothing.
using UnityEngine;

public class SocialManageriOS : MonoBehaviour
{
}
