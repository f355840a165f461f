/*
 * Fires the serialized m_Onpress event as soon as a pointer goes down on this object; pointer up
 * and exit do nothing, so releasing or dragging off has no effect.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class OnPressEventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler,IPointerExitHandler {
	
	[SerializeField]
	private UnityEvent m_Onpress = new UnityEvent();
	
	void Update ()
	{
	}
	
	#region IPointerDownHandler implementation
	
	public void OnPointerDown (PointerEventData eventData)
	{
		m_Onpress.Invoke ();
	}
	
	#endregion
	
	#region IPointerUpHandler implementation
	
	public void OnPointerUp (PointerEventData eventData)
	{
	}
	
	#endregion

	public void OnPointerExit (PointerEventData eventData)
	{
		
	}
}
