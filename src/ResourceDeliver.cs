/*
 * Two ResourceDeliver subclasses that also store a delivered resource in a shared dictionary under
 * ResourceName. The generic one passes the raw object to the base first and then stores it if it
 * casts to the type. The component variant expects a GameObject, takes the component of the type
 * from it, stores that, and only then forwards the component to the base.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceDeliver<ResourcesType> : ResourceDeliver where ResourcesType : class
{
    Dictionary<string, ResourcesType> ResourceBase = null;

    public ResourceDeliver(Dictionary<string, ResourcesType> resourceBase)
    {
        this.ResourceBase = resourceBase;
    }

    public override void DeliverRecource(object Resource)
    {
        base.DeliverRecource(Resource);

        ResourcesType _Resource = Resource as ResourcesType;

        if (null != this.ResourceBase && null != _Resource)
        {
            // An existing key is kept, so the first resource stored under a name wins.
            if (false == this.ResourceBase.ContainsKey(this.ResourceName))
            {
                this.ResourceBase.Add(this.ResourceName, _Resource);
            }
        }
    }
}

public class ComponentResourceDeliver<ResourcesType> : ResourceDeliver where ResourcesType : class
{
    Dictionary<string, ResourcesType> ResourceBase = null;

    public ComponentResourceDeliver(Dictionary<string, ResourcesType> resourceBase)
    {
        this.ResourceBase = resourceBase;
    }

    public override void DeliverRecource(object Resource)
    {
        // When the dictionary is null, the object is not a GameObject, or the component is
        // missing, the base delivery is skipped entirely.
        if (null != this.ResourceBase)
        {
            GameObject go = Resource as GameObject;

            if (null != go)
            {
                ResourcesType _Resource = go.GetComponent(typeof(ResourcesType)) as ResourcesType;

                if (null != _Resource)
                {
                    if (false == this.ResourceBase.ContainsKey(this.ResourceName))
                    {
                        this.ResourceBase.Add(this.ResourceName, _Resource);
                    }

                    base.DeliverRecource(_Resource);
                }
            }
        }
    }
}
