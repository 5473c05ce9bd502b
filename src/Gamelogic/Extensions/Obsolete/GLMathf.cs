using System;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace Gamelogic.Extensions.Obsolete
{
	#region GLMathf

	/// <summary>
	/// This class contains various extensions to UnityEngine.Mathf.
	/// </summary>
	public static class GLMathf
	{
		/// <summary>
		/// Returns the sign of a number. One of -1, 0, +1.
		/// </summary>
		/// <param name="x">Any rational number.</param>
		/// <returns> +1, if x > 0; 0, if x = 0; -1 if x < 0.</returns>
		[Obsolete("Use GLMathf.Sign instead.")]
		public static int Sine(float x) => Gamelogic.Extensions.GLMathf.Sign(x);
		/// <summary>
		/// Kept so old calls to Sine still compile, with a warning. GLMathf.Sign returns -1, 0 or
		/// +1.
		/// </summary>
		[Obsolete("Use GLMathf.Sign instead.")]
		public static int Sine(int x) => Gamelogic.Extensions.GLMathf.Sign(x);
	}

	#endregion
}
