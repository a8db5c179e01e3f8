/*
 * Holds a key and a data string. Both make up the state snapshot returned by the ParameterSetBase
 * overrides, with the key first and the data second.
 */
namespace Optima.Records.Keyed
{
	internal class KeyedDataRecord : ParameterSetBase
	{
		private string _key;
		private string _data;

		public string GetKey()
		{
			return _key;
		}

		public void SetKey(string key)
		{
			_key = key;
		}

		public string Data
		{
			get { return _data; }
			set { _data = value; }
		}

		protected override object[] GetState()
		{
			return new object[] { GetKey(), Data };
		}

		protected override object[] GetStateCopy()
		{
			return new object[] { GetKey(), Data };
		}
	}
}
