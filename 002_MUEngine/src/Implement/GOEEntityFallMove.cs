/*
 * Declares an entity component with no members of its own.
 */
using System;
using MUCore;
using UnityEngine;
using MUEngine.Implement;

namespace MUEngine.Implement
{
	using Action=System.Action;

    internal class GOEEntityFallMove : MUEntityComponent
	{	
	}
}
