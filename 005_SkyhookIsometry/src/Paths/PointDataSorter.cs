/*
 * Bucket queue of open nodes keyed by F. Data[F] heads a list linked through NextMinF, and MinData
 * tracks the lowest bucket that may be filled. A separate doubly linked list through NextSorter
 * and PreviousSorter reaches every node, so Clear can empty the buckets.
 */
namespace Skyhook.Isometry.Paths
{
    internal class PointDataSorter
    {
        private PointData FirstPointData;
        private PointData[] Data = new PointData[50000];
        private int MinData = 1000001;

        public PointDataSorter()
        {
            for (int i = 0; i < Data.Length; i++)
            {
                Data[i] = null;
            }
        }

        public void AddPointData(PointData data)
        {
            data.NextSorter = FirstPointData;
            if (FirstPointData != null)
            {
                FirstPointData.PreviousSorter = data;
            }

            FirstPointData = data;
            // F indexes the array directly, so it must lie between 0 and 49999.
            data.NextMinF = Data[data.F];
            Data[data.F] = data;

            if (data.F < MinData)
            {
                MinData = data.F;
            }
        }

        public void RemovePointData(PointData data)
        {
            if (data.NextSorter != null)
            {
                data.NextSorter.PreviousSorter = data.PreviousSorter;
            }

            if (data.PreviousSorter != null)
            {
                data.PreviousSorter.NextSorter = data.NextSorter;
            }

            if (FirstPointData == data)
            {
                FirstPointData = data.NextSorter;
            }

            PointData dt1 = Data[data.F];
            PointData dt2 = null;
            // Walks the bucket to find the node and its predecessor; the node must be in this
            // bucket.
            while (dt1 != data)
            {
                dt2 = dt1;
                dt1 = dt1.NextMinF;
            }

            if (dt2 == null)
            {
                Data[data.F] = dt1.NextMinF;
            }
            else
            {
                dt2.NextMinF = dt1.NextMinF;
            }

            // When the lowest bucket empties, MinData moves up to the next filled bucket, stopping
            // at the last index.
            if (MinData == data.F)
            {
                dt1 = Data[MinData];
                while (dt1 == null && MinData < Data.Length - 1)
                {
                    MinData++;
                    dt1 = Data[MinData];
                }
            }
        }

        public PointData GetMinPointData()
        {
            return Data[MinData];
        }

        public void Clear()
        {
            while (FirstPointData != null)
            {
                // Nulling each listed node's bucket empties every bucket in use without scanning
                // all 50000.
                Data[FirstPointData.F] = null;
                FirstPointData = FirstPointData.NextSorter;
            }

            FirstPointData = null;
            MinData = 1000001;
        }
    }
}
