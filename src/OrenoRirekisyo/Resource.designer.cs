namespace OrenoRirekisyo
{
	public partial class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant
	{
		public Resource()
		{
		}
	}
}
