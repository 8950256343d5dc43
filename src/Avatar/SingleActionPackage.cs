/*
 * Single action package with one action entry each for A and B.
 */
using System;

namespace Avatar
{
	[Serializable]
	public class SingleActionPackage : ActionPackage
	{
		public SingleActionData A;

		public SingleActionData B;
	}
}
