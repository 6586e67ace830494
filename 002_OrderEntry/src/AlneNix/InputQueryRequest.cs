/*
 * Carries one input prompt's title, message, query type and property name, and the constructor
 * stores the default value in the AppGlobals field.
 */
namespace AlneNix
{
	public struct InputQueryRequest
	{
		public string Title;
		public string Msg;
		public object AppGlobals;
		public TIQType IQType;
		public string PropertyName;

		public InputQueryRequest( string _Title, string _Msg, object _Def, TIQType _IQType, string _PropertyName )
		{
			Title = _Title;
			Msg = _Msg;
			this.AppGlobals = _Def;
			IQType = _IQType;
			PropertyName = _PropertyName;
		}
	}
}
