/*
 * Adds nothing, so it inherits the base state's empty dependencies and lifecycle.
 */
using UnityEngine;

public class ApplicationIntroState : ApplicationBaseState
{

}
