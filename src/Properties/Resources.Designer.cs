// Strongly-typed access to Properties/Resources.resx (the images of the module's tool bars and navigation
// bars). Written by hand: the SDK build does not generate this class.
namespace ChangeManagement.Properties
{
	internal class Resources
	{
		#region Declarations
		private static System.Resources.ResourceManager resourceMan;
		#endregion

		#region Properties
		/// <summary>
		/// The ResourceManager over the embedded ChangeManagement.Properties.Resources.resources.
		/// </summary>
		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new System.Resources.ResourceManager("ChangeManagement.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		/// <summary>
		/// Blank 16x16 placeholder image.
		/// </summary>
		internal static System.Drawing.Bitmap Refresh
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Refresh"); }
		}

		/// <summary>
		/// Blank 16x16 placeholder image.
		/// </summary>
		internal static System.Drawing.Bitmap nbiReassignUser1
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("nbiReassignUser1"); }
		}

		/// <summary>
		/// Blank 16x16 placeholder image.
		/// </summary>
		internal static System.Drawing.Bitmap Product_Structure
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Product_Structure"); }
		}

		/// <summary>
		/// Blank 16x16 placeholder image.
		/// </summary>
		internal static System.Drawing.Bitmap Documents
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Documents"); }
		}

		/// <summary>
		/// Blank 16x16 placeholder image.
		/// </summary>
		internal static System.Drawing.Bitmap tsNew_Image
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tsNew_Image"); }
		}

		/// <summary>
		/// Blank 16x16 placeholder image.
		/// </summary>
		internal static System.Drawing.Bitmap _16
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_16"); }
		}

		/// <summary>
		/// Blank 16x16 placeholder image.
		/// </summary>
		internal static System.Drawing.Bitmap nbiCN1
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("nbiCN1"); }
		}

		/// <summary>
		/// Blank 16x16 placeholder image.
		/// </summary>
		internal static System.Drawing.Bitmap close_icon_16px
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("close_icon_16px"); }
		}

		/// <summary>
		/// Blank 16x16 placeholder image.
		/// </summary>
		internal static System.Drawing.Bitmap nbiCN_SmallImage
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("nbiCN_SmallImage"); }
		}

		/// <summary>
		/// Blank 16x16 placeholder image.
		/// </summary>
		internal static System.Drawing.Bitmap Apps_system_software_update_icon
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Apps_system_software_update_icon"); }
		}

		/// <summary>
		/// Blank 16x16 placeholder image.
		/// </summary>
		internal static System.Drawing.Bitmap nbiPersonalizeView_SmallImage
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("nbiPersonalizeView_SmallImage"); }
		}
		#endregion
	}
}
