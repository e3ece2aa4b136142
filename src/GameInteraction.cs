/*
 * Tracks the pointer-driven selection and target for moves and passes, and draws a pooled arrow
 * between them. Once something is selected, Update raycasts the mouse onto the Field layer to
 * refresh lockedPosition and re-aims the arrow at the current target. Target unlocks the old
 * target and locks the new one, and Destroy returns the arrow to its pool.
 */
using UnityEngine;
using RenvaTra.ProgrammableResource;
using RenvaTra.InCommon;

public class GameInteraction
{
	public IInteractable selection;

	private InteractionArrow _arrow;
	private InteractionArrowPool _arrowPool;

	private IInteractable _currentTarget;
	private Vector3 _lockedPosition;

	public GameInteraction ()
	{
        _arrowPool = RenvaTra.ProgrammableResource.PRDatabase.GetFirstAttribute<InteractionArrowPool>();

        if(_arrowPool == null)
        {
            Debug.LogError("no pool: InteractionArrowPool");
        }
        else if(!_arrowPool.exists)
        {
            // Creates the arrow pool the first time it is needed.
            _arrowPool.CreatePool(null);
        }

        _arrow = _arrowPool.Fetch();

        _arrow.ShowNone();
	}

    public IInteractable currentTarget
    {
        get { return _currentTarget; }
    }

    public void Destroy ()
    {
        _arrowPool.ReturnToPool (_arrow);
    }

	/// <summary>
	/// States other than the three listed leave the arrow's style unchanged.
	/// </summary>
	public void SetType (PlayerBase.State pState)
	{
		switch (pState)
		{
		case PlayerBase.State.MOVE:
			_arrow.ShowMove();
			break;
		case PlayerBase.State.PASS_SHORT:
			_arrow.ShowShortPass();
			break;
		case PlayerBase.State.PASS_LONG:
			_arrow.ShowLongPass();
			break;
		}
	}

    public void Update ()
    {
		if(selection != null)
		{
			_lockedPosition = FetchInput(Input.mousePosition);
			if(_currentTarget != null)
			{
				DrawArrow(selection.position, _currentTarget.position);
			}
		}
    }


    void DrawArrow (Vector3 pFrom, Vector3 pTo)
    {
        _arrow.transform.position = pFrom;
        _arrow.transform.LookAt(pTo);
        // Stretches the arrow along z to the distance in grid units. A distance of 6 with
        // gridDistance 2 gives a scale of 3.
        _arrow.transform.localScale = new Vector3(1, 1, (Vector3.Distance(pTo, pFrom) / GameSettings.gridDistance));
    }

    void EnableArrow ()
    {
    }

    void DisableArrow ()
    {
        // Hides the arrow by moving it 100 units up rather than deactivating it.
        _arrow.transform.position = Vector3.up * 100;
    }

	public void GhostUpdate (Vector3 pFrom)
	{
    }



    public void Select (IInteractable pItem)
    {
        selection = pItem;
    }

    public void Target (IInteractable pItem)
    {
		// Retargeting the same item returns early, so its lock is not toggled.
		if(pItem == _currentTarget)
		{
			return;
		}
		if(pItem != _currentTarget && _currentTarget != null)
		{
			_currentTarget.Lock(false);
		}
		if(pItem == null && _currentTarget != null)
		{
			_currentTarget.Lock(false);
			_currentTarget = null;
		}
		
		_currentTarget = pItem;
		
        if(_currentTarget != null)
        {
            EnableArrow();

            _currentTarget.Lock(true);
        }
        else
        {
            DisableArrow();
        }
    }


	public void Deselect()
	{
		selection = null;
        DisableArrow();
	}

    public Vector3 lockedPosition
    {
        get { return _lockedPosition; }
    }
    
    public Vector3 currentPosition
    {
        get { return FetchInput(Input.mousePosition); }
    }



    /// <summary>
    /// Hits only the Field layer within 100 units of Camera.main and returns Vector3.zero on a
    /// miss.
    /// </summary>
    private Vector3 FetchInput (Vector3 pPosition)
    {
        Camera.main.ScreenPointToRay (pPosition);
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(pPosition);
        if(Physics.Raycast (ray, out hit, 100, 1 << LayerMask.NameToLayer ("Field")))
        {
            return hit.point;
        }
        else
        {
            return Vector3.zero;
        }
    }
}
