internal class CodeMatcher
{
}
