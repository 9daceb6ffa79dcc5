namespace ZalteNex
{
}
