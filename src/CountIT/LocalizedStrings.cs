namespace CountIT
{
	/// <summary>
	/// Provides access to string resources.
	/// </summary>
	public class LocalizedStrings
	{
		/// <summary>
		/// One static AppResources serves every LocalizedStrings instance, so all XAML bindings to
		/// LocalizedResources read the same resources.
		/// </summary>
		private static AppResources localizedResources = new AppResources();

		public AppResources LocalizedResources { get { return localizedResources; } }
	}
}
