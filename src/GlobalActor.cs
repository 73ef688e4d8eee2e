/*
 * Actor whose Instance is a plain stored GameObject; Enable does nothing here.
 */
using Logic;
using UnityEngine;

public class GlobalActor : LogicActor
{
	protected GameObject instance;
	
	public override GameObject Instance
	{
		get
		{
			return instance;
		}
		set
		{
			instance = value;
		}
	}
	
	public override void Enable()
	{

    }
}
