// Stand-in for System.Management (WMI), which Mono leaves unimplemented: GetInstances throws
// NotImplementedException there. Built only when not on Windows (see src/STCFG.csproj).
// Win32_PnPEntity lists one serial device per entry named COM1 to COM99 in the working folder,
// such as the link that the device stand-in's socat makes; SerialPort opens the same entry.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
	public class ManagementClass
	{
		private string path;

		public ManagementClass(string path)
		{
			this.path = path;
		}

		public ManagementObjectCollection GetInstances()
		{
			ManagementObjectCollection result = new ManagementObjectCollection();
			if (path != "Win32_PnPEntity")
			{
				return result;
			}
			foreach (string file in Directory.GetFiles(Directory.GetCurrentDirectory(), "COM*"))
			{
				string name = Path.GetFileName(file);
				// A link whose pseudo-terminal is gone is no port.
				if (Regex.IsMatch(name, @"^COM[1-9][0-9]?$") && File.Exists(file))
				{
					result.Add(new ManagementObject("Communications Port (" + name + ")"));
				}
			}
			return result;
		}
	}

	public class ManagementObjectCollection : List<ManagementObject>
	{
	}

	public class ManagementObject
	{
		private string name;

		public ManagementObject(string name)
		{
			this.name = name;
		}

		public object GetPropertyValue(string propertyName)
		{
			return (propertyName == "Name") ? name : null;
		}
	}
}
