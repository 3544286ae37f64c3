/*
 * Pairs the source property to read with the destination property to write for one copy step. Both
 * are interface members taken from a TotalContract, and a null for either is rejected with
 * ArgumentNullException.
 */
using System;
using System.Reflection;

namespace MergeCopyFramework
{
    public class PropertyInfoTuple
    {
        private readonly PropertyInfo _sourcePropertyInfo;
        private readonly PropertyInfo _destinationPropertyInfo;

        public PropertyInfoTuple(PropertyInfo source, PropertyInfo destination)
        {
            if(source == null)
                throw new ArgumentNullException("source");

            if (destination == null)
                throw new ArgumentNullException("destination");

            _sourcePropertyInfo = source;
            _destinationPropertyInfo = destination;
        }

        public PropertyInfo SourcePropertyInfo { get { return _sourcePropertyInfo; } }
        public PropertyInfo DestinationPropertyInfo { get { return _destinationPropertyInfo; } }
    }
}
