<?xml version="1.0" encoding="UTF-8"?>
<LabelSheet Name="" Model="" PaperName="Letter (8.5 x 11 inch)" PaperWidth="850" PaperHeight="1100" Type="SystemTemplate">
  <Label Id="1">
    <Type>Round</Type>
    <X>0.500</X>
    <Y>0.500</Y>
    <Width>4.600</Width>
    <Height>4.600</Height>
    <CenterHole>1.600</CenterHole>
  </Label>
  <Label Id="2">
    <Type>Round</Type>
    <X>0.500</X>
    <Y>5.900</Y>
    <Width>4.600</Width>
    <Height>4.600</Height>
    <CenterHole>1.600</CenterHole>
  </Label>
  <Label Id="3">
    <Type>Rectangle</Type>
    <X>5.750</X>
    <Y>0.500</Y>
    <Width>1.250</Width>
    <Height>2.000</Height>
    <CenterHole>0.000</CenterHole>
  </Label>
</LabelSheet>