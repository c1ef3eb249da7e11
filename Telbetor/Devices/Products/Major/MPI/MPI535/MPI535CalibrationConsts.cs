/*
 * Decimal constants giving a loop L-N range from 0.01 to 3.00.
 */
using System.Data.SqlTypes;


namespace Telbetor.Devices.Products.Major.MPI.MPI535
{
	public static class MPI535CalibrationConsts
	{
		public const decimal LoopLNMinimal = 0.01m;
		public const decimal LoopLNMaximal = 3.00m;

	}


}
