using System.Runtime.CompilerServices;

namespace Initialization
{
	internal class DecimalStore
	{
		public static decimal SharedAmount;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DecimalStore()
		{
			Startup.StartupGuard.Initialize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static DecimalStore()
		{
			// The guard runs before SharedAmount is assigned, on first use of the type or any
			// instance.
			Startup.StartupGuard.Initialize();
			SharedAmount = default(decimal);
		}
	}
}
