/*
 * A state machine for the application. ChangeState lets OnVerify replace the requested state. A
 * state whose dependencies are not all loaded is swapped for a load state made by CreateLoadState.
 * The old state then ends, the new one is tied to the machine and begins. ApplicationLoadState
 * loads and updates the dependencies until all report loaded, then changes to its target, which
 * now passes the check.
 */
using System;

namespace RenvaTra.ApplicationStates
{
	public interface IApplicationState
	{
		void Begin();
		void End();
		void Update();
	}

	public interface IDependency
	{
		void Load();
		void Update();
		bool isLoaded { get; }
	}

	public interface IApplicationDependencyState : IApplicationState
	{
		IDependency[] dependencies { get; }
	}

	public abstract class ApplicationState : IApplicationState
	{
		/// <summary>
		/// ChangeState sets this before Begin, so a state can call ChangeState from inside Begin.
		/// </summary>
		internal ApplicationStateMachine machine { get; set; }

		public abstract void Begin();
		public abstract void End();
		public abstract void Update();

		protected void ChangeState(IApplicationState pState)
		{
			machine.ChangeState(pState);
		}
	}

	public abstract class ApplicationDependencyState : ApplicationState, IApplicationDependencyState
	{
		public abstract IDependency[] dependencies { get; }
	}

	public class ApplicationStateMachine
	{
		public Func<IApplicationState, IApplicationState> OnVerify;
		public Func<IApplicationDependencyState, IApplicationState> CreateLoadState;

		public IApplicationState currentState { get; private set; }

		public void ChangeState(IApplicationState pState)
		{
			if (OnVerify != null)
			{
				pState = OnVerify(pState);
			}

			IApplicationDependencyState dependencyState = pState as IApplicationDependencyState;
			// The swap happens only when CreateLoadState is set; otherwise the state begins even
			// with unloaded dependencies.
			if (CreateLoadState != null && dependencyState != null && !IsLoaded(dependencyState.dependencies))
			{
				pState = CreateLoadState(dependencyState);
			}

			// The old state ends before the new one begins.
			if (currentState != null)
			{
				currentState.End();
			}

			currentState = pState;

			ApplicationState state = pState as ApplicationState;
			if (state != null)
			{
				state.machine = this;
			}

			// currentState is already set, so a ChangeState made inside Begin ends this state
			// correctly.
			pState.Begin();
		}

		public void Update()
		{
			if (currentState != null)
			{
				currentState.Update();
			}
		}

		private static bool IsLoaded(IDependency[] pDependencies)
		{
			foreach (IDependency dependency in pDependencies)
			{
				if (!dependency.isLoaded)
				{
					return false;
				}
			}

			return true;
		}
	}

	public class ApplicationLoadState : ApplicationState
	{
		private IApplicationDependencyState _target;
		private IDependency[] _dependencies;
		private bool _isComplete;

		public ApplicationLoadState(IApplicationDependencyState pTarget)
		{
			_target = pTarget;
		}

		public override void Begin()
		{
			_dependencies = _target.dependencies;

			foreach (IDependency dependency in _dependencies)
			{
				if (!dependency.isLoaded)
				{
					dependency.Load();
				}
			}
		}

		public override void Update()
		{
			// _dependencies is null until Begin runs. _isComplete keeps Complete from running
			// twice.
			if (_dependencies == null || _isComplete)
			{
				return;
			}

			bool isLoaded = true;
			foreach (IDependency dependency in _dependencies)
			{
				dependency.Update();
				// Every dependency is updated each frame, even after one has been found not
				// loaded.
				isLoaded &= dependency.isLoaded;
			}

			if (isLoaded)
			{
				_isComplete = true;
				Complete();
			}
		}

		public override void End()
		{
		}

		protected virtual void Complete()
		{
			ChangeState(_target);
		}
	}
}
