namespace Mall
{
    public interface IShoppingBase
    {
        void IgnoreCheckMessage(bool ignore);
    }
}
