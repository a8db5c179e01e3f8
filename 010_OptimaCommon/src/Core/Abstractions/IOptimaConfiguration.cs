namespace Optima.Core.Abstractions
{
	/// <summary>
	/// Configuration of the core session (the values of the company's configuration).
	/// </summary>
	public interface IOptimaConfiguration
	{
		/// <summary>
		/// Reloads the values, after the configuration was changed.
		/// </summary>
		void Refresh();

		/// <summary>
		/// The value under the key, or default(T) when the key has none.
		/// </summary>
		T GetValueOrDefault<T>(string key);
	}
}
