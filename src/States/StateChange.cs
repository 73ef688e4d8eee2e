/*
 * Handler signature that receives a StateMachine and a State.
 */
namespace States
{
	public delegate void StateEventHandler(StateMachine machine, State state);
}
