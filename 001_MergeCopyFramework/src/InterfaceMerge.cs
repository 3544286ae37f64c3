/*
 * Merges a source object graph into an existing target graph in place, matching nested objects and
 * collection items by MergeId. MergeCopy creates a fresh MergeCopier. Its InternalMergeCopy
 * resolves the MergeId type and calls GenericInternalMergeCopy through reflection, which copies
 * the id, registers the target, then walks the cached ordered property pairs. Each pair is either
 * assigned directly, merged as a nested IMergeableCopy object, or merged as a collection; the last
 * two recurse back into InternalMergeCopy. The copier's identity map spans the whole recursion, so
 * one destination instance is reused per MergeId and type. This keeps shared references shared and
 * stops cycles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MergeCopyFramework.Exceptions;

namespace MergeCopyFramework
{
    public static class InterfaceMerge
    {
        public class MergeCopier
        {
            /// <summary>
            /// These are generic private methods found by name; renaming either one leaves these
            /// fields null and makes every later merge fail.
            /// </summary>
            private readonly MethodInfo _copyCollectionMethod;
            private readonly MethodInfo _internalMergeCopyMethod;
            /// <summary>
            /// Identity map for one merge call: MergeId to a map from type to destination instance.
            /// Ids are compared with Equals, so MergeIds must be unique per type across the graph
            /// being merged.
            /// </summary>
            private readonly Dictionary<object, Dictionary<Type, object>> _createdInstance = new Dictionary<object, Dictionary<Type, object>>();

            public MergeCopier()
            {
                _copyCollectionMethod = this.GetType().GetMethod("GenericCopyCollection", BindingFlags.Instance | BindingFlags.NonPublic);
                _internalMergeCopyMethod = this.GetType().GetMethod("GenericInternalMergeCopy", BindingFlags.Instance | BindingFlags.NonPublic);
            }
            
            public void InternalMergeCopy<T, U>(T target, U source)
                where T : class
                where U : class
            {
                // A null argument throws NullTargetException or NullSourceException here, as do
                // objects without a common IMergeableCopy<V>, before anything is invoked.
                var mergeIdType = _cacheMergeCopy.GetMergeableIdType(target, source);
                // The type arguments are the runtime types plus the shared id type, so the generic
                // method works on the concrete classes rather than the compile-time T and U.
                MethodInfo info = _internalMergeCopyMethod.MakeGenericMethod(target.GetType(), source.GetType(), mergeIdType);
                // Invoke wraps any exception raised during the merge in TargetInvocationException,
                // so callers see copy failures wrapped that way.
                info.Invoke(this, new object[] { target, source });
            }

            private void GenericInternalMergeCopy<T, U, V>(T target, U source)
                where T : class, IMergeableCopy<V>
                where U : class, IMergeableCopy<V>
            {
                if (target == null)
                {
                    throw new System.ArgumentNullException("target");
                }
                if (source == null)
                {
                    throw new System.ArgumentNullException("source");
                }
                // The target takes the source's id before registration, so the identity map is
                // keyed by source ids.
                target.MergeId = source.MergeId;

                // A null MergeId makes these dictionary lookups throw ArgumentNullException.
                // Registration is skipped when this type is already registered for the id, as when
                // CreateInstance or AddElement made the target just before recursing; base types
                // are then not added.
                if (!IsObjectAlreadyCreated(typeof(T), target.MergeId))
                {
                    if (!_createdInstance.ContainsKey(target.MergeId))
                    {
                        _createdInstance.Add(target.MergeId, new Dictionary<Type, object>());
                    }
                    // Registers the target under its own type and every base type. Example: an
                    // Order deriving from Entity with id 7 fills 7 → {Order, Entity, Object}, so a
                    // later property declared as Entity with id 7 resolves to this Order.
                    Type targetType = typeof(T);
                    _createdInstance[target.MergeId].Add(typeof(T), target);
                    while (targetType.BaseType != null)
                    {
                        // If a base type is already claimed by another object with the same id,
                        // the first owner keeps it.
                        if (!_createdInstance[target.MergeId].ContainsKey(targetType.BaseType))
                        {
                            _createdInstance[target.MergeId].Add(targetType.BaseType, target);
                        }
                        targetType = targetType.BaseType;
                    }
                }

                var contract = _cacheMergeCopy.GetTotalContract(source, target);
                // Properties are copied in the contract's order: ordered ones first, unattributed
                // ones next, StackBottom ones last.
                foreach (var prop in contract.GetOrderedDestinationProperties())
                {
                    CopyProperty(prop.SourcePropertyInfo, prop.DestinationPropertyInfo, source, target);
                }
            }

            private void CopyProperty(PropertyInfo sourcePropertyInfo, PropertyInfo destPropertyInfo, object source, object target)
            {
                // Both PropertyInfos are interface members. A property whose destination interface
                // declares no setter, or whose source interface declares no getter, is skipped
                // silently even if the class has one.
                if (destPropertyInfo.CanWrite && sourcePropertyInfo.CanRead)
                {
                    try
                    {
                        // The source property's type decides the copy mode, and aggregation is
                        // tested before collection.
                        if (IsMergeableAggregation(sourcePropertyInfo))
                            CopyAggregation(sourcePropertyInfo, source, destPropertyInfo, target);
                        else if (IsMergeableCollection(sourcePropertyInfo))
                            CopyCollection(sourcePropertyInfo, destPropertyInfo, source, target);
                        else
                            destPropertyInfo.SetValue(target, sourcePropertyInfo.GetValue(source, null), null);
                    }
                    catch (TargetInvocationException ex)
                    {
                        // Only TargetInvocationException is wrapped; it carries failures from
                        // reflected getters, setters and nested merges. Exceptions thrown directly
                        // by this class's own code pass through unchanged.
                        throw new MergeCopyException("Une erreur s'est produite pendant la copie de propriété", ex);
                    }
                }
            }

            /// <summary>
            /// Picks one of three cases by comparing the MergeIds of the source value and the
            /// current destination value. Identity-map lookups use the declared property type,
            /// which works because merged targets are also registered under their base types.
            /// </summary>
            private void CopyAggregation(PropertyInfo sourcePropertyInfo, object source, PropertyInfo destPropertyInfo, object target)
            {
                var existingObject = destPropertyInfo.GetValue(target, null);
                var newObject = sourcePropertyInfo.GetValue(source, null);

                var newMergeId = newObject == null ? null : GetMergeIdValue(newObject);
                var existingMergeId = existingObject == null ? null : GetMergeIdValue(existingObject);

                if (newObject == null)
                {
                    // A null source value clears the destination property.
                    destPropertyInfo.SetValue(target, null, null);
                }
                else if (existingObject == null || !AreMergeIdEquals(newMergeId, existingMergeId))
                {
                    // Either a different object or none yet. Reuse the instance already merged for
                    // this id and type, e.g. customer 7 reached earlier through another order, so
                    // both references share it.
                    if (IsObjectAlreadyCreated(destPropertyInfo.PropertyType, newMergeId))
                        destPropertyInfo.SetValue(target, GetCreatedObject(destPropertyInfo.PropertyType, newMergeId), null);
                    else if (destPropertyInfo.PropertyType.IsClass)
                    {
                        // Needs a concrete property type with a public parameterless constructor.
                        // CreateInstance registers the new object before the recursion, so a cycle
                        // that returns to this id reuses it instead of recursing forever.
                        existingObject = CreateInstance(destPropertyInfo.PropertyType, newMergeId);
                        destPropertyInfo.SetValue(target, existingObject, null);
                        InternalMergeCopy(existingObject, newObject);
                        destPropertyInfo.SetValue(target, existingObject, null);
                    }
                    else
                        destPropertyInfo.SetValue(target, newObject, null);
                }
                else
                {
                    // Same id on both sides: the existing destination object is merged in place,
                    // unless another instance is already registered for this id and type, in which
                    // case that instance replaces it.
                    if (IsObjectAlreadyCreated(destPropertyInfo.PropertyType, newMergeId))
                        destPropertyInfo.SetValue(target, GetCreatedObject(destPropertyInfo.PropertyType, newMergeId), null);
                    else
                        InternalMergeCopy(existingObject, newObject);
                }
            }

            private object GetCreatedObject(Type objectType, object mergeId)
            {
                // Precondition: IsObjectAlreadyCreated returned true; otherwise this lookup throws
                // KeyNotFoundException.
                return _createdInstance[mergeId][objectType];
            }

            private bool IsObjectAlreadyCreated(Type objectType, object mergeId)
            {
                return _createdInstance.ContainsKey(mergeId) && _createdInstance[mergeId].ContainsKey(objectType);
            }

            private object GetMergeIdValue(object data)
            {
                if (data == null)
                    throw new ArgumentNullException("data");

                // Reads MergeId by name on the runtime type and returns it boxed, which is the
                // form the identity map stores.
                return data.GetType().GetProperty("MergeId").GetValue(data, null);
            }

            private object CreateInstance(Type instanceType, object mergeId)
            {
                var value = Activator.CreateInstance(instanceType);
                if (!_createdInstance.ContainsKey(mergeId))
                    _createdInstance.Add(mergeId, new Dictionary<Type, object>());
                // Registers only the exact type. Add throws if that type is already registered for
                // the id, so callers check IsObjectAlreadyCreated first.
                _createdInstance[mergeId].Add(instanceType, value);

                return value;
            }

            private bool AreMergeIdEquals(object mergeIdSource, object mergeIdDest)
            {
                // Null on both sides counts as equal; otherwise Equals compares the boxed values,
                // e.g. boxed int 5 equals boxed int 5.
                return mergeIdDest != null ? mergeIdDest.Equals(mergeIdSource) : mergeIdSource == null;
            }

            private bool IsMergeableCollection(PropertyInfo propertyInfo)
            {
                // typeof(ICollection<IMergeableCopy>).Name is "ICollection`1", so any property
                // type implementing some ICollection<>, such as List<int>, matches. CopyCollection
                // then handles element types that are not mergeable.
                return IsImplementInterface(propertyInfo, typeof(ICollection<IMergeableCopy>).Name);
            }

            private bool IsMergeableAggregation(PropertyInfo propertyInfo)
            {
                // Matches by the name "IMergeableCopy`1", so any closed IMergeableCopy<V>
                // qualifies.
                return IsImplementInterface(propertyInfo, typeof(IMergeableCopy<>).Name);
            }

            private bool IsImplementInterface(PropertyInfo propertyInfo, string interfaceName)
            {
                if (propertyInfo == null)
                    throw new ArgumentNullException("propertyInfo");

                return propertyInfo.PropertyType.GetInterface(interfaceName) != null;
            }

            /// <summary>
            /// Makes sure the destination holds a collection. It then either replaces that
            /// collection with the source one (for non-mergeable elements) or merges items by
            /// MergeId through GenericCopyCollection.
            /// </summary>
            private void CopyCollection(PropertyInfo sourcePropertyInfo, PropertyInfo destPropertyInfo, object source, object target)
            {
                object destCollection = destPropertyInfo.GetValue(target, null);
                object sourceCollection = sourcePropertyInfo.GetValue(source, null);
                if (destCollection == null)
                {
                    // A null destination collection is replaced by a new instance of the declared
                    // type, which must be concrete and have a parameterless constructor.
                    destCollection = Activator.CreateInstance(destPropertyInfo.PropertyType);
                    destPropertyInfo.SetValue(target, destCollection, null);
                }

                // Element types are the first generic arguments of the declared property types,
                // e.g. List<Line> gives Line. A non-generic collection type yields null, and
                // nothing more is copied.
                Type destCollectionInternalType = destPropertyInfo.PropertyType.GetGenericArguments().FirstOrDefault();
                Type sourceCollectionInternalType = sourcePropertyInfo.PropertyType.GetGenericArguments().FirstOrDefault();

                if (destCollectionInternalType == null || sourceCollectionInternalType == null)
                    return;

                Type internalTypeInterface = destCollectionInternalType.GetInterface(typeof(IMergeableCopy<>).Name);
                if (internalTypeInterface == null)
                {
                    // Non-mergeable elements: the source collection object itself is assigned, not
                    // copied, so both graphs share it. It must be an instance of the destination
                    // collection's runtime type. A null source collection sets the property to
                    // null.
                    if (sourceCollection != null && !destCollection.GetType().IsInstanceOfType(sourceCollection))
                        throw new NotMatchingTypeException(sourceCollection.GetType(),destCollection.GetType());
                   
                    destPropertyInfo.SetValue(target, sourceCollection, null);
                }
                else
                {
                    // V is the destination element's id type. A source element type with a
                    // different id type violates the generic constraints, and MakeGenericMethod
                    // throws.
                    Type destCollectionInternalMergeType = internalTypeInterface.GetGenericArguments().First();
                    MethodInfo copyCollectionMethod = _copyCollectionMethod.MakeGenericMethod(destCollectionInternalType, sourceCollectionInternalType, destCollectionInternalMergeType);
                    copyCollectionMethod.Invoke(this, new object[] { destCollection, sourceCollection });
                }
            }

            /// <summary>
            /// Makes the destination hold one merged item per source item, matched by MergeId. A
            /// null source leaves it untouched, an empty source clears it, and an empty destination
            /// receives every source item.
            /// </summary>
            private void GenericCopyCollection<T, U,V>(ICollection<T> destination, IEnumerable<U> source)
                where T : class, IMergeableCopy<V>
                where U : class, IMergeableCopy<V>
            {
                // IEnumerable est null
                if (source == null)
                    return;

                // Clear destination
                if (!source.Any())
                    destination.Clear();
                else
                {
                    // source n'est pas null mais destination est vide
                    if (!destination.Any() && source.Any())
                    {
                        foreach (var obj in source)
                            AddElement(destination, obj);
                    }
                    else
                    {

                        // Duplicate MergeIds in the source make Add throw ArgumentException;
                        // duplicates in the destination are collapsed by the HashSet.
                        var sourceEntryDictionnary = new Dictionary<V, U>();
                        var destEntryDictionnary = new HashSet<V>();

                        foreach(U obj in source)
                            sourceEntryDictionnary.Add(obj.MergeId, obj);

                        foreach(T obj in destination)
                            destEntryDictionnary.Add(obj.MergeId);

                        // Walks backwards so that removing item i does not shift the items still
                        // to visit. Example: destination ids {1, 2} and source {2, 3}: 2 is
                        // merged, 1 is removed, then 3 is added, leaving {2, 3}.
                        for (int i = destination.Count - 1; i >= 0; i--)
                        {
                            var entry = destination.ElementAt(i);
                            if (!sourceEntryDictionnary.ContainsKey(entry.MergeId))
                                destination.Remove(destination.ElementAt(i));
                            else
                                InternalMergeCopy(entry, sourceEntryDictionnary[entry.MergeId]);
                        }

                        // Adds the source items whose id was absent from the destination, in the
                        // dictionary's enumeration order.
                        foreach (var coll in sourceEntryDictionnary)
                        {
                            if (!destEntryDictionnary.Contains(coll.Key))
                                AddElement(destination, coll.Value);
                        }
                        
                    }
                }
            }

            /// <summary>
            /// Reuses the destination instance already registered for this id and element type, so
            /// an item reached through two collections is shared. Otherwise it creates a T,
            /// registers it, and merges the source element into it before adding it.
            /// </summary>
            private void AddElement<T, U>(ICollection<T> destination, U element)
                where T : class, IMergeableCopy
                where U : class, IMergeableCopy
            {
                object mergeId = GetMergeIdValue(element);
                T newElement;
                if (IsObjectAlreadyCreated(typeof(T), mergeId))
                    newElement = GetCreatedObject(typeof(T), mergeId) as T;
                else
                {
                    newElement = CreateInstance(typeof(T), mergeId) as T;
                    InternalMergeCopy(newElement, element);
                }
                destination.Add(newElement);
            }
        }

        /// <summary>
        /// Static, so its reflection caches are shared by every MergeCopy call and thread. It holds
        /// only per-type-pair data, never object instances.
        /// </summary>
        private static CacheMergeCopy _cacheMergeCopy = new CacheMergeCopy();

        /// <summary>
        /// Copies source into the existing target in place and returns nothing. Each call gets a
        /// new copier, so identity matching by MergeId does not carry across calls.
        /// </summary>
        public static void MergeCopy<T, U>(this T target, U source)
            where T : class, IMergeableCopy
            where U : class, IMergeableCopy
        {
            var copier = new MergeCopier();
            copier.InternalMergeCopy(target, source);
        }
    }
}
