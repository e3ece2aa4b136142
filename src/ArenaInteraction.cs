/*
 * Tracks a drag that starts on this object's collider. OnMouseDown marks a press, and the next
 * Update stores the start positions in screen and world space. Each later Update computes deltas
 * from the previous frame until OnMouseUp. MouseDown tells when a drag is under way, and
 * FirstTouch tells whether a press has just begun.
 */
using UnityEngine;

public class ArenaInteraction : MonoBehaviour
{
	private Vector3 _prevMousePosition;
	private Vector3 _prevMouseWorldPosition;
	
    public Vector2 MouseDelta { get; set; }
    public Vector3 MouseWorldDelta { get; set; }

    private bool _mouseDown = false;
    public bool MouseDown
    {
        get { return _mouseDown; }
    }

	private bool _firstTouch = false;
	/// <summary>
	/// Reading returns true at most once per press and clears the flag. The second Update after a
	/// press also clears it.
	/// </summary>
	public bool FirstTouch
	{
		get 
        {
            if(_firstTouch)
            {
                _firstTouch = false;
                return true;
            }

            return false;
        }
	}
	
	private bool _touch;
    new Camera camera;
    public void Awake()
	{
        // The main camera found at Awake converts screen positions to world positions.
        camera = Camera.main;
    }

	protected void OnMouseDown()
	{        
        _mouseDown = true;
		_touch = true;
		_firstTouch = true;
	}

	protected void OnMouseUp()
	{
        _mouseDown = false;
		_prevMousePosition = Input.mousePosition;
		MouseDelta = new Vector2(0, 0);
	}

	protected void Update()
	{
        if(_mouseDown)
        {
			// The first Update after a press only records start positions, so the position left
			// over from the last drag never shows up as a jump.
			if(_touch)
			{
                MouseDelta = Vector2.zero;
				_prevMouseWorldPosition = Vector3.zero;
				_prevMousePosition = Input.mousePosition;
				_prevMouseWorldPosition = camera.ScreenToWorldPoint(Input.mousePosition);
				_touch = false;
			}
			else
			{
				_firstTouch = false;
				// Deltas are previous minus current, so moving the pointer from x = 100 to x = 120
				// gives MouseDelta.x = -20.
				MouseDelta = _prevMousePosition - Input.mousePosition;
            	MouseWorldDelta = _prevMouseWorldPosition - camera.ScreenToWorldPoint(Input.mousePosition);
				_prevMousePosition = Input.mousePosition;
				_prevMouseWorldPosition = camera.ScreenToWorldPoint(Input.mousePosition);
			}
		}
	}
}
