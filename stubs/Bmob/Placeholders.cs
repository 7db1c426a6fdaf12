// Stand-in for the Bmob cloud database SDK: namespaces the game imports but does not use.
namespace cn.bmob.tools
{
	internal static class ToolsPlaceholder
	{
	}
}

namespace cn.bmob.http
{
	internal static class HttpPlaceholder
	{
	}
}

namespace cn.bmob.json
{
	internal static class JsonPlaceholder
	{
	}
}
