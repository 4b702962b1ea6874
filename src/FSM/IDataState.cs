namespace FSM
{
	/// <summary>
	/// A state that collects keyed data before it acts on it.
	/// </summary>
	public interface IDataState
	{
		void AddData(string key, object value);
	}
}
