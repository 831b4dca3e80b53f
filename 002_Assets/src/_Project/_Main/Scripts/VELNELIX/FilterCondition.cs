public class FilterCondition {
    public string field;
    public string value;
}
