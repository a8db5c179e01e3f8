/*
 * Declares an empty nested ItemDescriptionReturnModel class that has no members.
 */
namespace Optima.Common.Logic.OpenAiConnector
{
	public class OpenAiClasses
	{
		public class ItemDescriptionReturnModel
		{
		}
	}
}
