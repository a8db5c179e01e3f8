/*
 * Holds an operating system's version data, mutable until Lock is called and read-only afterwards.
 * Every property routes its write through one generic Set helper, which checks the shared _locked
 * flag before assigning the backing field, so the lock covers all properties at once with no
 * per-property code.
 */
using System;

namespace Optima.Common.Versioning
{
	/// <summary>
	/// Version of an operating system: platform, version numbers, service pack, suites, product type and
	/// architecture. Lock makes an entry read-only (the catalogue of known versions locks its entries).
	/// </summary>
	public class OSVersionInfo
	{
		private string _name;
		private OSPlatformId _osPlatformId;
		private int _osMajorVersion;
		private int _osMinorVersion;
		private int _buildNumber;
		private string _osCsdVersion;
		private OSSuites _osSuiteFlags;
		private OSProductType _osProductType;
		private short _osServicePackMajor;
		private short _osServicePackMinor;
		private byte _osReserved;
		/// <summary>
		/// Plain flag a caller sets; nothing in this class checks it before reading the other
		/// fields.
		/// </summary>
		private bool _extendedPropertiesAreSet;
		private OSArchitecture _osArchitecture;
		private bool _locked;

		/// <summary>
		/// Each setter passes its backing field by ref, so Set writes the field directly after the
		/// lock check.
		/// </summary>
		public string Name { get { return _name; } set { Set(ref _name, value); } }
		public OSPlatformId OSPlatformId { get { return _osPlatformId; } set { Set(ref _osPlatformId, value); } }
		public int OSMajorVersion { get { return _osMajorVersion; } set { Set(ref _osMajorVersion, value); } }
		public int OSMinorVersion { get { return _osMinorVersion; } set { Set(ref _osMinorVersion, value); } }
		public int BuildNumber { get { return _buildNumber; } set { Set(ref _buildNumber, value); } }
		public string OSCSDVersion { get { return _osCsdVersion; } set { Set(ref _osCsdVersion, value); } }
		public OSSuites OSSuiteFlags { get { return _osSuiteFlags; } set { Set(ref _osSuiteFlags, value); } }
		public OSProductType OSProductType { get { return _osProductType; } set { Set(ref _osProductType, value); } }
		public short OSServicePackMajor { get { return _osServicePackMajor; } set { Set(ref _osServicePackMajor, value); } }
		public short OSServicePackMinor { get { return _osServicePackMinor; } set { Set(ref _osServicePackMinor, value); } }
		public byte OSReserved { get { return _osReserved; } set { Set(ref _osReserved, value); } }
		public bool ExtendedPropertiesAreSet { get { return _extendedPropertiesAreSet; } set { Set(ref _extendedPropertiesAreSet, value); } }
		public OSArchitecture OSArchitecture { get { return _osArchitecture; } set { Set(ref _osArchitecture, value); } }

		public bool IsLocked
		{
			get { return _locked; }
		}

		/// <summary>
		/// One-way: no member clears _locked, so a locked instance stays read-only for its
		/// lifetime; calling Lock again has no further effect.
		/// </summary>
		public void Lock()
		{
			_locked = true;
		}

		private void Set<T>(ref T field, T value)
		{
			// The check comes before the assignment, so a locked instance keeps its old value;
			// assigning a value equal to the current one still throws.
			if (_locked)
				throw new InvalidOperationException("The version information is locked.");
			field = value;
		}
	}
}
