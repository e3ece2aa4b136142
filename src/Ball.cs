/*
 * Runs the ball as a step agent. Callers set its action with Shoot, or assign action and call
 * SetReciever. Step then queues the action on a ChainReaction that the ball's Update advances, and
 * finally resets action to WAIT and calls the completion callback. A shot hands the ball to
 * physics (gravity, velocity, torque), while a pass moves it along an arc to the receiver's ball
 * position and spins the mesh. The mesh comes from a pool in Prepare and returns in Dispose;
 * OnValidation must first have found the pool and settings.
 */
using System;
using RenvaTra.ChainReaction;
using UnityEngine;

using RenvaTra.ProgrammableResource;
using RenvaTra.ProgrammableValidation;
using RenvaTra.InCommon;

[RequireComponent (typeof (SphereCollider))]
public class Ball : PVMonobehaviour, IStepAgent
{

    public enum State
    {
        WAIT,
        SHOOT,
        PASS,
        FOLLOW
    }

    [HideInInspector]
    public State action;

    /// <summary>
    /// Player holding the ball; node and controllerFeetPosition dereference it, so they need a
    /// controller.
    /// </summary>
    public PlayerBase controller
    {
        get { return _controller; }
    }


	public float shootSpeed	= 80f;
	public float lowPassHeight				= 2f;
    public float highPassHeight				= 6f;
    public float bounceFactor  = 2f;
    public float friction = 1.4f;


    /// <summary>
    /// Holds the events of the current step; each Step clears it first.
    /// </summary>
    private ChainReaction _logic 							= new ChainReaction();


    private PlayerBase _controller;
	private ActionSettings _actionSettings;

    private Vector3 _shootTarget;

	/// <summary>
	/// Spin rate of the mesh in degrees per second during a pass.
	/// </summary>
	private float _randomRotationAngle						= 1020f;

	private BallAppearancePool _appearancePool;
    private PlayerBase _reciever;
    private BallAppearance _appearance;
    private Transform _appearanceMesh;

    private Vector3 _randomRotationAxis;




    public bool BallMovedLastTurn { get; set; }

    public Vector3 ShootTarget { get { return _shootTarget; } }



    /// <summary>
    /// Reports a missing appearance pool, and creates the pool the first time it is needed.
    /// </summary>
    protected override void OnValidation (OperationResultHandler pResultHandler)
    {
        _actionSettings = PRDatabase.GetFirstAttribute<ActionSettings>();
        _appearancePool = PRDatabase.GetFirstAttribute<BallAppearancePool>();

        if(_appearancePool == null)
        {
            pResultHandler(new OperationResultMessage
            {
                source = this,
                message = "no BallAppearancePool"
            });
        }
        else if(!_appearancePool.exists)
        {
            _appearancePool.CreatePool(null);
        }
    }
	
	public bool IsControlledBy (PlayerBase pPlayer)
	{
		return (pPlayer == _controller);
	}

    public bool hasController
    {
        get { return _controller != null; }
    }

    public Vector3 controllerFeetPosition
    {
        get { return _controller.ballPosition; }
    }

    public void SetController (PlayerBase pController)
    {
        _controller = pController;
    }

    public void SetReciever (PlayerBase pReciever)
    {
        _reciever = pReciever;
    }

    public GridNode node
    {
        get { return _controller.node; }
    }



			
	void Start ()
	{
	}
	
	/// <summary>
	/// Parents the pooled appearance under the ball and finds the mesh that Spin rotates; this must
	/// run before any pass.
	/// </summary>
	public void Prepare ()
	{
        _appearance = _appearancePool.Fetch();
        _appearance.transform.parent = transform;

        _appearance.Prepare();
        _appearanceMesh = _appearance.GetElement<Transform> ("*/Ball-Mesh");
	}
    /// <summary>
    /// A second call does nothing because the reference is cleared.
    /// </summary>
    public void Dispose ()
    {
        if(_appearance != null)
        {
            _appearancePool.ReturnToPool(_appearance);
            _appearance = null;
        }
    }

    private void ResetAction ()
    {
        action = State.WAIT;
    }

    void Update()
    {
        _logic.Update();
        // While under physics with ground within 100 units below, horizontal velocity is divided
        // by 1.005 each frame; 10 becomes about 9.95.
        if(rigidbody.useGravity)
        {
            if (Physics.Raycast(transform.position , -transform.up, 100))
            {
                Vector3 vel = rigidbody.velocity;

                vel.x = vel.x / 1.005f;
                vel.z = vel.z / 1.005f;

                rigidbody.velocity = vel;
            }
        }
    }

    protected void OnCollisionEnter(Collision col)
    {
        // Vertical speed is divided by bounceFactor, and horizontal speed is reversed and divided
        // by friction. Relative (5,-8,3) gives about (-3.57,-4,-2.14).
        Vector3 vel = col.relativeVelocity;

        vel.y = vel.y / bounceFactor;
        vel.x = -1 * vel.x / friction;
        vel.z = -1 * vel.z / friction;

        rigidbody.velocity = vel;
    }

    protected void OnTriggerExit(Collider col)
    {
        // A ball in flight that leaves the boundary trigger is moved to a fixed spot and stopped.
        if (col.gameObject.name == "Arena-Boundary" && rigidbody.useGravity == true)
        {
            Move(new Vector3(30, 1, 0));
            rigidbody.velocity = Vector3.zero;
        }
    }



    public void Move(Vector3 pValue)
    {
        transform.position = pValue;
    }

    private void Spin()
    {
        _appearanceMesh.transform.Rotate(_randomRotationAxis,
            _randomRotationAngle * Time.deltaTime);
    }

    private void ShootBall ()
    {
        rigidbody.useGravity = true;
        Vector3 _shootTargetValue = _shootTarget - transform.position;
        // The vertical offset is halved before normalizing, which flattens the aim. Speed is
        // shootSpeed * distance * 0.05, so a 20-unit shot gets 80 and a 10-unit shot gets 40.
        _shootTargetValue.y = _shootTargetValue.y / 2;
        Vector3 shotDir = _shootTargetValue.normalized * shootSpeed * (Vector3.Distance(_shootTarget, transform.position) * .05f);
        rigidbody.velocity = shotDir;
        rigidbody.AddTorque(new Vector3(0, 500, 0));
    }

    public void Step(Action pOnComplete)
    {
        // Drops any events still queued from the previous step.
        _logic.Clear();

        switch (action)
        {
            case State.WAIT:
                 break;

            case State.SHOOT:
                ShootBall();
                GameAudio.Shoot();
                break;

            case State.PASS:
                float heightValue = lowPassHeight;
                // Uses a high arc only when both the passer's and the receiver's nodes are PASS
                // nodes; the receiver must be set first.
                if (_controller.node.nodeType == GridNode.NodeType.PASS && _reciever.node.nodeType == GridNode.NodeType.PASS)
                {
                    GameAudio.LongPass();
                    heightValue = highPassHeight;
                }
                else
                {
                    GameAudio.ShortPass();
                }

                // The controller switches before the arc is built, so _controller.ballPosition is
                // the receiver's.
                SetController(_reciever);
                System.Random randomRotation = new System.Random();
                // Next(0, 2) returns 0 or 1, so each spin axis component is 0 or 1.
                _randomRotationAxis = new Vector3(
                    Mathf.Clamp01(randomRotation.Next(0, 2)),
                    Mathf.Clamp01(randomRotation.Next(0, 2)),
                    Mathf.Clamp01(randomRotation.Next(0, 2)));
                _logic.Add(new ChainReactionArcLerpEvent(
                    transform.position,
                    _controller.ballPosition,
                    heightValue,
                    _actionSettings.ballMoveTime)
                {
                    OnChange = delegate(Vector3 pValue)
                    {
                        Move(pValue);
                        Spin();
                    }
                });
                 break;

			case State.FOLLOW:
                 break;
        }

        // ResetAction is queued before pOnComplete, so action is already WAIT when the callback
        // runs.
        _logic.AddAction(ResetAction);
        _logic.AddAction(pOnComplete);
    }

    public bool ValidatePass(Vector3 pTarget)
    {
        return ValidateKick(pTarget);
    }

    public bool ValidateShot(Vector3 pTarget)
    {
        return ValidateKick(pTarget);
    }

    /// <summary>
    /// Returns false when the ball sits exactly at the controller's position, or when the first
    /// collider hit toward the target is an Opponent. It returns true when the ray hits nothing or
    /// something else first.
    /// </summary>
    private bool ValidateKick(Vector3 pTarget)
    {
        if(transform.position == _controller.position)
        {
            return false;
        }

        RaycastHit hit;
        if(Physics.Raycast(transform.position, pTarget - transform.position, out hit) && hit.collider.GetComponent<Opponent>() != null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Only records the shot; the physics starts at the next Step. The goalkeeper receives the
    /// shot's origin.
    /// </summary>
    public void Shoot(Vector3 pTarget, Goalkeeper goalkeeper)
    {
        action = State.SHOOT;
        _shootTarget = pTarget;

        goalkeeper.SetThrowDirection(transform.position);
    }



    private void OnDrawGizmos()
    {
        Gizmos.color = Color.black;
        Gizmos.DrawSphere(transform.position, 0.25f);
    }
}
