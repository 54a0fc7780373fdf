/// <summary>
/// Base of the resource delivers: ResourceName is the key under which a delivered resource is
/// kept; each subclass puts the resource into its own cache.
/// </summary>
public class ResourceDeliver
{
    public string ResourceName;

    public virtual void DeliverRecource(object Resource)
    {
    }
}
