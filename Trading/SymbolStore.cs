using System.Collections.Generic;

namespace Trading
{
	/// <summary>
	/// Login and Logout come before the other calls; what each implementation does with them
	/// depends on that implementation.
	/// </summary>
	public interface SymbolStore
	{
		void Login(string sUsername, string sPassword);
		void Logout();
		
		List<string> GetSymbolList(string sName, string sPath );

		void Add(string sSymbol);
		void Delete(string sSymbol);

		void Save(string sName, string sPath);

		string LookupURL
		{
			get;
		}

		void LaunchSymbol(string sSymbol);
	}
}
