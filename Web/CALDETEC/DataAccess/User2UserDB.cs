using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes User2User on SQL Server through DbHelper.</summary>
	public class User2UserDB
	{
	}
}
