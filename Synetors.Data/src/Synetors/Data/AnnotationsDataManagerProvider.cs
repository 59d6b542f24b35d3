/*
 * Resolves data managers to the open generic AnnotationsDataManager type.
 */
using System;
using Synetors.Data;

namespace Synetors.Data
{
    public class AnnotationsDataManagerProvider:DataManagerProvider
    {
       public override Type ResolveDataManagerType()
       {
           return typeof(AnnotationsDataManager<>);
       }
    }
}
