/*
 * Non-generic deliverer that forwards to the base and then stores the object in any IDictionary
 * under ResourceName, keeping any existing entry.
 */
using System.Collections;
using System;
using UnityEngine;
using System.Collections.Generic;

public class ResourceDeliverWithBase : ResourceDeliver
{
    IDictionary ResourceBase = null;

    public ResourceDeliverWithBase(IDictionary resourceBase)
    {
        this.ResourceBase = resourceBase;
    }

    public override void DeliverRecource(object Resource)
    {
        base.DeliverRecource(Resource);

        if (null != this.ResourceBase)
        {
            if (false == this.ResourceBase.Contains(this.ResourceName))
            {
                // Add can still throw, for example on a read-only or fixed-size dictionary, so the
                // error is logged instead of escaping the delivery.
                try
                {
                    this.ResourceBase.Add(this.ResourceName, Resource);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }
    }
}
