/*
 * Groups the PromptResult values OK and Cancelled; the private constructor blocks creating
 * instances.
 */
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
	public sealed class CommandLinePrompts
	{
		static CommandLinePrompts()
		{
		}

		private CommandLinePrompts()
		{
		}

		public enum PromptResult
		{
			OK,

			Cancelled
		}
	}
}
