/*
 * Sorts a slice of display objects by their own ordering. When built with a SortingDataFunction,
 * it can also recompute each object's Depth from its Position.
 */
using System;

using Skyhook.Graphics.Core.Objects;

namespace Skyhook.Graphics.Core
{
	internal class DisplaySorter
	{
		private SortingDataFunction CalculateSortingData;
		public readonly bool NeedDataUpdate;
		
		public DisplaySorter(SortingDataFunction datafunc)
		{
			NeedDataUpdate = false;
			if (datafunc != null) 
			{
				CalculateSortingData = datafunc;
				NeedDataUpdate = true;
			}
		}
	
		public void Sort(DisplayObject[] objects, int from, int count)
		{
			Array.Sort(objects, from, count);
		}
		
		/// <summary>
		/// Callers should check NeedDataUpdate first; with no function, this call throws.
		/// </summary>
		public void UpdateSortingData(DisplayObject obj)
		{
			obj.Depth = CalculateSortingData(obj.Position);
		}
	}
}
