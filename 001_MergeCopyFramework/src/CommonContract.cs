/*
 * Pairs the source-side and destination-side InterfaceContract for one interface that both
 * concrete types implement. TotalContract reads both sides.
 */
namespace MergeCopyFramework
{
    public class CommonContract
    {
        private readonly InterfaceContract _source;
        private readonly InterfaceContract _destination;

        public CommonContract(InterfaceContract source, InterfaceContract destination)
        {
            _source = source;
            _destination = destination;
        }

        public InterfaceContract Source { get { return _source; } }
        public InterfaceContract Destination { get { return _destination; } }
    }
}
