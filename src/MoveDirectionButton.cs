using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Direction button held by the finger: pressing sends its own direction to the mission,
/// releasing sends nullVector.
/// </summary>
public class MoveDirectionButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public enum MoveDirectionVector
    {
        nullVector,
        left,
        right,
    }

    /// <summary>
    /// The direction this button stands for.
    /// </summary>
    public MoveDirectionVector buttonVector;

    public MoveDirectionVector currentVector;

    public void OnPointerDown(PointerEventData eventData)
    {
        currentVector = buttonVector;
        SendDirection();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        currentVector = MoveDirectionVector.nullVector;
        SendDirection();
    }

    void SendDirection()
    {
        MissionBase mission = MissionManager.Instance.m_MissionNow;
        if (mission)
        {
            mission.MoveDirection(this);
        }
    }
}
