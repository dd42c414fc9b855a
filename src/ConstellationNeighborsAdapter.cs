/// <summary>
/// The 3x3 block of constellations around a grid cell; index 4 is the centre. Absent ones are null.
/// </summary>
public class ConstellationNeighborsAdapter
{
	public ConstellationAdapter[] constellations;
}
