/**
 * 版本号管理
 */
public class Version {
	string versionString;
	int[] versionArr;
	/// <summary>
	/// Splits on '.' and parses each part with int.Parse, so a non-numeric part or an empty string
	/// throws.
	/// </summary>
	public Version(string version){
		versionString = version;
		string[] splited = version.Split ('.');
		versionArr = new int[splited.Length];
		for (int i = 0; i < splited.Length; i++) {
			versionArr [i] = int.Parse (splited [i]);
		}
	}
	// GreaterThan
	/// <summary>
	/// GTs the specified b.
	/// </summary>
	/// <returns><c>true</c> 如果这个版本号大于 <c>b</c>, <c>false</c> 如果这个版本号小于 <c>b</c>.</returns>
	/// <param name="b">需要比对的版本号</param>
	public bool GT(Version b){
		//在最小长度区间内比较
		for (int i = 0; i < System.Math.Min(versionArr.Length, b.versionArr.Length); i++) {
			// The first part that differs decides the result, so 3.10 beats 3.9 because 10 > 9.
			if (versionArr [i] > b.versionArr [i]) {
				return true;
			} else if (versionArr [i] < b.versionArr [i]) {
				return false;
			}
		}
		// 在区间内都符合情况下会走到这里
		// 比如 3.4.5 < 3.4.5.1
		return versionArr.Length > b.versionArr.Length; 
	}

	// Equal
	public bool ET(Version b){
		// Compares the original strings, so "1.0" and "1.00" are not equal, even though GT finds
		// neither one greater.
		return b.versionString == versionString;
	}

	// GreaterThanOrEqual
	public bool GE(Version b){
		return ET (b) || GT (b);
	}

	public static Version CurrentOSVersion{
		get{
			// Takes the first run of digits with its dotted groups from the OS description string.
			var match = System.Text.RegularExpressions.Regex.Match(UnityEngine.SystemInfo.operatingSystem, @"[0-9]+(.[0-9]+)*");
			return new Version(match.ToString());
		}
	}

	public static Version Parse(string v){
		return new Version (v);
	}
}
