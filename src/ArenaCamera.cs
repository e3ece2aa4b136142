/*
 * Aims the arena camera during play and hands scripted camera moves to ArenaCameraAnimationHandler
 * outside of play. During play, Update points this transform at a focus point stored in an
 * ArenaCameraPOI. Dragging moves that point inside a clamped box, and realignment requests ease it
 * toward a target. StartGame must run after gridNodes (and, if used, ball) are set, because it
 * computes the POI bounds from them before it aligns. Update ticks the animation handler before it
 * checks LockCamera, so clips and manual moves keep running while drag control is locked.
 */
using UnityEngine;

public class ArenaCamera : MonoBehaviour
{
    public enum ArenaCameraTransition
    {
        PresentedByToHome,
        HomeToOverview,
        OverviewToGame,
        GameToEnd
    }

    private ArenaCameraAnimationHandler _animation;
    private ArenaCameraPOI _poi;

    /// <summary>
    /// While true, Update eases CenterPoint toward _alignCenterPoint and ignores drag input.
    /// </summary>
    private bool _aligning        = false;
    /// <summary>
    /// Normalized alignment progress from 0 to 1, advanced by deltaTime / focusTransitionDuration.
    /// </summary>
    private float _time;
    private Vector3 _alignCenterPoint;

    /// <summary>
    /// Converts drag delta into world units per second of focus movement. In the Windows or macOS
    /// editor, Update overwrites it with 4.
    /// </summary>
    public float touchResistance = 0.5f;
    public float focusTransitionDuration = 1.5f;

    /// <summary>
    /// Viewport x of the ball above which ReAlignCameraScreen shifts the focus to the right.
    /// </summary>
    public float screenRefocusLimit = 0.6f;

    public GridNode[] gridNodes { get; set; }
    public Goal goal { get; set; }
    public ArenaInteraction arenaInteraction { get; set; }
    public Ball ball { get; set; }
    public bool LockCamera { get; set; }

    /// <summary>
    /// Point hit by a ray along the camera's forward axis, or Vector3.zero when nothing is hit;
    /// Update treats a zero focus as having no target.
    /// </summary>
    private Vector3 CurrentLookAt
    {
        get {
            RaycastHit hit;
            if(Physics.Raycast(camera.transform.position, camera.transform.forward, out hit))
            {
                return hit.point;
            }
            return Vector3.zero;
        }
    }

    private bool _isPlaying;



    protected void Awake()
    {
        _poi = new ArenaCameraPOI();
		// Requires an Animation component on this GameObject; the new POI starts with every point
		// at zero.
		_animation = new ArenaCameraAnimationHandler(gameObject.GetComponent<Animation>(), camera);
    }

    public void StartGame()
    {
        ResetAlignment();
        // Fills the focus bounds that the clamping below and ReAlignCameraToPoint read.
        CalcuatePointsOfInterest();

        if(ball != null)
        {
            Vector3 vOriginal   = transform.position;
            Quaternion qOriginal = transform.rotation;

            // Briefly aims at the computed center to test where the ball lands on screen; the
            // original pose is restored afterwards.
            SampleCameraAtPoint(_poi.CenterPoint);

            if(camera.WorldToViewportPoint (ball.transform.position).x < 0.01f)
            {
                // Ball off the left edge gives a negative factor that scales the whole center
                // vector. For example, viewport x -0.2 gives -(1 - -0.2) = -1.2, so (10,0,5)
                // becomes (-12,0,-6).
                float coe = -(1 - camera.WorldToViewportPoint (ball.transform.position).x);
                _poi.CenterPoint *= coe;
            }
            transform.position = vOriginal;
            transform.rotation = qOriginal;
        }

        _isPlaying           = true;

        // Starts the focus from where the camera looks now, then eases it to the target, so the
        // view does not jump.
        Vector3 poi = _poi.CenterPoint;
        _poi.CenterPoint = CurrentLookAt;
        ReAlignCameraToPoint(poi);
    }

    public void ResumeGame()
    {
        _isPlaying = true;
    }

    public void PauseGame()
    {
        _isPlaying = false;
    }

    public void EndGame()
    {
        _isPlaying = false;
    }
	
	protected void OnDrawGizmos()
	{
        if(_poi != null)
        {
		    Gizmos.color = Color.red;
		    Gizmos.DrawSphere(_poi.CenterPoint, 0.5f);
		
		    Gizmos.color = Color.magenta;
		    Gizmos.DrawSphere(_poi.TopLeftPoint, 0.5f);
		    Gizmos.DrawSphere(_poi.BottomRightPoint, 0.5f);
        }
	}

	
	private void ResetAlignment()
	{
		_aligning = false;
		_time = 0;

        _animation.Reset();
    }

	protected void Update () 
	{
        _animation.Update();

        if(LockCamera)
        {
            return;
        }

		if(_isPlaying)
		{
            if (_aligning)
            {
                // Progress reaches 1 after focusTransitionDuration seconds.
                _time += Time.deltaTime / focusTransitionDuration;
                _time = Mathf.Clamp01(_time);

                // Each frame lerps from the already moved point, so the approach compounds. The
                // alignment stops once the eased factor reaches 0.2, and drag control returns.
                _poi.CenterPoint = Vector3.Lerp(_poi.CenterPoint, _alignCenterPoint, Mathfx.Hermite(0, 1, _time));

                if(Mathfx.Hermite(0, 1, _time) >= 0.2f)
                {
                    _aligning = false;
                    _time = 0;
                }
            }
            else if(_poi != null && arenaInteraction != null)
            {
                if(arenaInteraction.MouseDown)
                {
                    Vector3 newPosition = _poi.CenterPoint;
                    if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                    {
                        touchResistance = 4;
                    }
                    newPosition.x += arenaInteraction.MouseDelta.x * Time.deltaTime * touchResistance;
				    newPosition.z += arenaInteraction.MouseDelta.y * Time.deltaTime * touchResistance;

                    // Aims the camera at the unclamped point; the clamped value is stored and
                    // applied by the LookAt below.
                    camera.transform.LookAt(newPosition);
                    if(newPosition.x < _poi.MinCameraRotatePoint.x)
                    {
                        newPosition.x = _poi.MinCameraRotatePoint.x;
                    }
                    else if(newPosition.x > _poi.MaxCameraRotatePoint.x)
                    {
                        newPosition.x = _poi.MaxCameraRotatePoint.x;
                    }

                    if(newPosition.z < _poi.MinCameraRotatePoint.z)
                    {
                        newPosition.z = _poi.MinCameraRotatePoint.z;
                    }
                    else if(newPosition.z > _poi.MaxCameraRotatePoint.z)
                    {
                        newPosition.z = _poi.MaxCameraRotatePoint.z;
                    }
                    _poi.CenterPoint = newPosition;
                }
            }

            // A zero focus means the bounds are not computed or the look-at ray missed, so the
            // rotation is left alone.
            if(_poi != null && _poi.CenterPoint != Vector3.zero)
            {         
			    transform.LookAt(_poi.CenterPoint);
            }
        }
	}

	private void CalcuatePointsOfInterest()
	{
        // With no grid nodes, the previous bounds stay in place (all zero after Awake).
        if(gridNodes != null && _poi != null)
        {
            _poi.CalculatePOI(gridNodes, goal);
        }
	}

	public void ReAlignCameraScreen()
	{
        if (ball != null)
        {
            // Moves the focus right by the width of the rotate range times (1 + ball x). For
            // example, with range 2..19 and ball x 0.7, the distance is 17 * 1.7 = 28.9; that
            // passes 19, so the target x becomes 19. Target z is then set to 0.
            if (camera.WorldToViewportPoint (ball.transform.position).x > screenRefocusLimit)
            {
                float distance = (_poi.MaxCameraRotatePoint.x - _poi.MinCameraRotatePoint.x) * (1 + camera.WorldToViewportPoint (ball.transform.position).x);
                _alignCenterPoint = _poi.CenterPoint;

                if(_poi.CenterPoint.x + distance <= _poi.MaxCameraRotatePoint.x)
                {
                    _alignCenterPoint.x += distance;
                }
                else
                {
                    _alignCenterPoint.x = _poi.MaxCameraRotatePoint.x;
                }
				_alignCenterPoint.z = 0;

                _aligning = true;
            }
            else if (camera.WorldToViewportPoint (ball.transform.position).x < 0.1)
            {
                // Mirrors StartGame's left-edge rule by scaling the whole center by a negative
                // factor; only x is clamped afterwards.
                float coe = -(1 - camera.WorldToViewportPoint (ball.transform.position).x);
                _alignCenterPoint = _poi.CenterPoint * coe;

                if (_alignCenterPoint.x >= _poi.MaxCameraRotatePoint.x)
                {
                    _alignCenterPoint.x = _poi.MaxCameraRotatePoint.x;
                }
                else if (_alignCenterPoint.x <= _poi.MinCameraRotatePoint.x)
                {
                    _alignCenterPoint.x = _poi.MinCameraRotatePoint.x;
                }

				_aligning = true;
            }
        }
	}

    /// <summary>
    /// Clamps the requested point into the Min/Max rotate box on x and z and starts an eased
    /// alignment; it reads bounds that CalculatePOI has filled.
    /// </summary>
    public void ReAlignCameraToPoint(Vector3 point)
    {
        _alignCenterPoint = point;
        if(_alignCenterPoint.x < _poi.MinCameraRotatePoint.x)
        {
            _alignCenterPoint.x = _poi.MinCameraRotatePoint.x;
        }
        else if(_alignCenterPoint.x > _poi.MaxCameraRotatePoint.x)
        {
            _alignCenterPoint.x = _poi.MaxCameraRotatePoint.x;
        }

        if(_alignCenterPoint.z < _poi.MinCameraRotatePoint.z)
        {
            _alignCenterPoint.z = _poi.MinCameraRotatePoint.z;
        }
        else if(_alignCenterPoint.z > _poi.MaxCameraRotatePoint.z)
        {
            _alignCenterPoint.z = _poi.MaxCameraRotatePoint.z;
        }

        _aligning = true;
    }


    /// <summary>
    /// Only rotates this transform; StartGame restores the pose afterwards.
    /// </summary>
    private void SampleCameraAtPoint(Vector3 lookAt)
    {
        transform.LookAt(lookAt);
    }

    /// <summary>
    /// Snaps to the clip's final pose and stops play, so Update no longer re-aims the camera.
    /// onComplete fires on the handler's next Update.
    /// </summary>
    public void ImmidiateToState(ArenaCameraTransition transition, System.Action onComplete = null)
    {
        ResetAlignment();
        EndGame();

        switch (transition) {
            case ArenaCameraTransition.PresentedByToHome:
                _animation.ImmidiateTransition("CamToHome", onComplete);
                break;
            case ArenaCameraTransition.HomeToOverview:
                _animation.ImmidiateTransition("CamHomeToOverview", onComplete);
                break;
            case ArenaCameraTransition.OverviewToGame:
                _animation.ImmidiateTransition("CamOverviewToGame", onComplete);
                break;
            case ArenaCameraTransition.GameToEnd:
                _animation.ImmidiateTransition("CamGameToEnd", onComplete);
                break;
        }
    }

    /// <summary>
    /// Unlike ImmidiateToState, this leaves the play flag unchanged. GameToEnd interpolates from
    /// the current pose to the clip's final pose instead of playing the clip.
    /// </summary>
    public void TransitionToState(ArenaCameraTransition transition, System.Action onComplete = null)
    {
        ResetAlignment();

        switch (transition) {
            case ArenaCameraTransition.PresentedByToHome:
                _animation.Play("CamToHome", onComplete);
                break;
            case ArenaCameraTransition.HomeToOverview:
                _animation.Play("CamHomeToOverview", onComplete);
                break;
            case ArenaCameraTransition.OverviewToGame:
                _animation.Play("CamOverviewToGame", onComplete);
                break;
            case ArenaCameraTransition.GameToEnd:
                _animation.AnimateToClipEnd("CamGameToEnd", onComplete);
                break;
        }
    }
}
