/*
 * Holds the project-wide actor list; the static GlobalActors getter loads the manager through
 * Universe.EditorLoad when no Instance exists yet.
 */
using Inspector;
using UnityEngine;

namespace Logic
{
    [AdvancedInspector]
    public class GlobalManager : Manager<GlobalManager>
    {
        [Inspect]
        public LogicActor[] globalActors;

        public static LogicActor[] GlobalActors
		{
			get
			{
				if(GlobalManager.Instance == null)
					Universe.EditorLoad(typeof(GlobalManager));

                return GlobalManager.Instance.globalActors;
			}
		}
    }
}
