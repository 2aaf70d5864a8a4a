namespace Medium
{
}
