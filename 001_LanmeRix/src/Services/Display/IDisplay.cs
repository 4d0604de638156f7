/*
 * Exposes the screen's diagonal size in inches as a read-only value.
 */
namespace LanmeRix.Services.Display
{
	public interface IDisplay
	{
		double DiagonalInInches { get; }
	}
}
