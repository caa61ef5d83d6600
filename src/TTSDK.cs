/*
 * A singleton component that adds no members beyond its base class's Instance.
 */
using UnityEngine;

public class TTSDK : Singleton<TTSDK>
{
}
