namespace Architecture
{
    public interface IId
    {
        string GetID();
    }
}
