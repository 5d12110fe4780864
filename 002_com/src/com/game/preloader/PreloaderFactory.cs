/*
 * Exposes one shared instance; the private constructor prevents creating others.
 */
namespace com.game.preloader
{
	public class PreloaderFactory
	{
		public static PreloaderFactory Instance=Instance==null?new PreloaderFactory(): Instance;


		private PreloaderFactory()
		{
		}
	}

}
