/*
 * Wraps a tk2dUIItem so subclasses receive up, down and click callbacks through abstract methods.
 * Validation caches the item, OnEnable subscribes the handlers and OnDisable removes them, so the
 * item only reports while this component is enabled.
 */
using UnityEngine;
using Hello.Validation;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(tk2dUIItem))]
public abstract class AbstractCustomButton : ValidatableGUIElement
{
	/// <summary>
	/// Filled during validation and serialized, so it must already be assigned when OnEnable runs.
	/// </summary>
	[SerializeField] [HideInInspector] protected tk2dUIItem uiItem;

	/// <summary>
	/// Guards against subscribing the handlers twice or removing handlers that were never added.
	/// </summary>
	private bool listenersAttached;

	protected override void OnValidateComponent(ValidationResultHandler pResultHandler)
	{
		uiItem = GetComponent<tk2dUIItem>();

		OnValidateGUIElement(pResultHandler);
	}

	protected abstract void OnValidateGUIElement(ValidationResultHandler pResultHandler);

	protected virtual void OnEnable()
	{
		if (!listenersAttached)
		{
			uiItem.enabled = true;
			uiItem.OnUp += OnUpInternal;
			uiItem.OnDown += OnDownInternal;
			uiItem.OnClick += OnClickInternal;

			listenersAttached = true;
		}
	}

	protected virtual void OnDisable()
	{
		if (listenersAttached)
		{
			uiItem.enabled = false;
			uiItem.OnUp -= OnUpInternal;
			uiItem.OnDown -= OnDownInternal;
			uiItem.OnClick -= OnClickInternal;

			listenersAttached = false;
		}
	}

	private void OnUpInternal()
	{
		OnUp();
	}

	private void OnDownInternal()
	{
		OnDown();
	}

	private void OnClickInternal()
	{
		OnClick();
	}

	protected abstract void OnUp();
	protected abstract void OnDown();
	protected abstract void OnClick();
}
